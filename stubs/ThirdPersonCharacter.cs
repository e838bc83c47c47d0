// Stand-in for the standard asset's ThirdPersonCharacter (UnityStandardAssets.Characters.ThirdPerson):
// Move walks the object along move at a walking pace and turns it that way; there are no animations.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float walkSpeed = 2f;
        public bool crouching, jumping;

        public void Move(Vector3 move, bool crouch, bool jump)
        {
            if (move.magnitude > 1f)
                move = move.normalized;
            transform.position += move * walkSpeed * Time.deltaTime;
            if (move.magnitude > 1e-3f)
                transform.rotation = Quaternion.LookRotation(move);
            crouching = crouch;
            jumping = jump;
        }
    }
}
