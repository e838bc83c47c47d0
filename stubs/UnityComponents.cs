// Stand-in for Unity's plain components (UnityEngine's Transform, Animator, AudioSource, Camera,
// Rigidbody, colliders and renderers, and UnityEngine.UI's Text and Image): the members src/ uses,
// and the getters a host reads. No sound plays, nothing is drawn, no physics runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>World position and rotation kept per object: a parent does not carry its children.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This can only be read here, unlike Unity, where setting eulerAngles also rotates the
        /// transform.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void LookAt(Transform target) { if (target) LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.magnitude > 1e-5f)
                rotation = Quaternion.LookRotation(direction);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public enum AvatarIKGoal { RightHand = 3 }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => ikPositions[goal] = goalPosition;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPositions.TryGetValue(goal, out var v) ? v : Vector3.zero;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikWeights[goal] = value;
        public float GetIKPositionWeight(AvatarIKGoal goal) => ikWeights.TryGetValue(goal, out var v) ? v : 0f;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>
        /// Once Play is called, isPlaying stays true here, unlike Unity, where it turns false when
        /// the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class AudioListener : Behaviour { }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This does not check the Camera's own enabled flag, unlike Unity, which returns only an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, freezeRotation;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class MeshCollider : Collider { }

    public class Material : Object { }

    public class Sprite : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    /// <summary>A contact, as the host hands it to OnCollisionEnter.</summary>
    public class Collision
    {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
