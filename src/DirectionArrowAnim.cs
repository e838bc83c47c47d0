/*
 * Cycles three arrow objects so exactly one is visible at a time, with each step scheduling the
 * next after interval seconds and looping forever from Start; Arrows needs at least three entries.
 */
using UnityEngine;

public class DirectionArrowAnim : MonoBehaviour {

	public GameObject[] Arrows;

	public float interval = 0.7f;

	void Start () {
		one ();
	}

	public void one () {
		Arrows [0].SetActive (true);
		Arrows [1].SetActive (false);
		Arrows [2].SetActive (false);
		Invoke ("two" ,interval);
	}

	public void two () {
		Arrows [0].SetActive (false);
		Arrows [1].SetActive (true);
		Arrows [2].SetActive (false);
		Invoke ("three", interval);
	}

	public void three () {
		Arrows [0].SetActive (false);
		Arrows [1].SetActive (false);
		Arrows [2].SetActive (true);
		Invoke ("one", interval);
	}
}
