using UnityEngine;

/// <summary>
/// Pins the right hand to IKTarget. It needs an Animator with an IK pass turned on, or OnAnimatorIK
/// is never called.
/// </summary>
public class IKHandling: MonoBehaviour {

	private Animator anim;

	public Transform IKTarget;
	public float IKWeight = 1.0f;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}
	void OnAnimatorIK(){
		// The weight is set every IK pass; 0 lets the animation control the hand and 1 pins it
		// fully to the target.
		anim.SetIKPositionWeight (AvatarIKGoal.RightHand,IKWeight);
		anim.SetIKPosition (AvatarIKGoal.RightHand,IKTarget.position);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
