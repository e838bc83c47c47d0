/*
 * Moves an object along the children of path. Each frame it turns toward the current target child
 * and steps forward until it is within minDistance. Forward mode goes through the children once,
 * then stops with go false and num reset to 0. Reverse mode walks backwards and loops from the
 * first child to the last, while rand picks a random child on each arrival.
 */
using UnityEngine;

public class MyWayPoint : MonoBehaviour {
    public GameObject[] waypoints;
    public GameObject path;
    public GamePlayManager gpm;
    public int num = 0;
    public float minDistance;
    public float speed;
    public bool rand = false;
    public bool reverse = false;
    public bool go = true;


	// Use this for initialization
	void Start () {
        if (reverse){
            // Reverse starts at the last child so the path is walked from its end.
            num = path.transform.childCount - 1;
        }
        else {
            num = 0;
        }
	}
	
	// Update is called once per frame
	void Update () {
        float dist = Vector3.Distance(this.gameObject.transform.position, path.transform.GetChild(num).transform.position);
        if (go)
        {
            if (dist > minDistance)
            {
                Move();
            }else if (!rand)
            {
                if (reverse)
                {
                    if (num == 0)
                    {
                        num = path.transform.childCount - 1;
                    }
                    else
                    {
                        num--;
                    }

                }
                else
                {
                    if ((num + 1) == path.transform.childCount)
                    {
                        if (this.gameObject.tag == "Human")
                        {
                        }
                        go = false;
                        num = 0;
                    }
                    else
                    {
                        num++;
                    }
                }
          
            }else
            {
                // Random.Range with int arguments excludes the upper bound, so the result is a
                // valid child index. It may repeat the current index.
                num = Random.Range(0, path.transform.childCount);
            }
        }
	}

    public void Move()
    {
        this.gameObject.transform.LookAt(path.transform.GetChild(num).transform.position);
        this.gameObject.transform.position += this.gameObject.transform.forward * speed * Time.deltaTime;
    }
}
