/*
 * Drives an obstacle's Animator. When a Player enters the trigger, objects tagged pole set goUp
 * true and objects tagged pole2 set it false. Separately, two Invoke callbacks keep toggling
 * goBack.
 */
using UnityEngine;

public class AnimationSet : MonoBehaviour {

	public Animator animator;
	public float time = 4;

	void Start () {
		Invoke("goBack", time);
	}
	
    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("Obstacles:OnTriggerEnter: other is: " + other.gameObject.name);
        if (this.gameObject.tag == "pole" && other.gameObject.tag == "Player")
        {
            animator.SetBool("goUp", true);
        }
        if (this.gameObject.tag == "pole2" && other.gameObject.tag == "Player")
        {

            animator.SetBool("goUp", false);
        }
    }

    /// <summary>
    /// goBack and goBackAgain schedule each other, so goBack alternates between true and false
    /// every time seconds, with no end condition.
    /// </summary>
    public void goBack()
    {
        animator.SetBool("goBack", true);
        Invoke("goBackAgain", time);
    }

    public void goBackAgain()
    {
        animator.SetBool("goBack", false);
        Invoke("goBack", time);
    }
}
