/*
 * Lets a car part break off after repeated hits. On an object tagged part, the third trigger
 * contact with a pole, or the third collision of any kind, detaches the part from its parent. It
 * then hands the part to physics by making its MeshCollider solid and its Rigidbody non-kinematic.
 * A pole break also adds to GameConstants.hitCount and parkingCount and spawns the damage text.
 */
using UnityEngine;

public class DestructibleParts : MonoBehaviour
{

    public GameObject[] carParts;
    int collisionCount, poleHitCount;
    GamePlayManager gpm;
    void Start()
    {
        gpm = FindObjectOfType<GamePlayManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        if (this.gameObject.tag == "part" && other.gameObject.tag == "pole")
        {
            // The count is never reset once it reaches 2, so every later pole trigger on this part
            // repeats this branch, including the score bonus.
            if (poleHitCount == 2)
            {
                this.gameObject.transform.parent = null;
                this.gameObject.GetComponent<MeshCollider>().isTrigger = false;
                this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                GameConstants.hitCount++;
                GameConstants.parkingCount += 100;
                // Spawns the damage text at damageTxtPOS, parents it there, and destroys it after
                // five seconds.
                GameObject txt = Instantiate(gpm.damageTxt, gpm.damageTxtPOS.transform.position, gpm.damageTxtPOS.transform.rotation);
                txt.transform.parent = gpm.damageTxtPOS.transform;
                Destroy(txt, 5f);
            }
            else
            {
                poleHitCount++;
            }
        }
    }
    public void hideTxt()
    {
        gpm.damageTxt.SetActive(false);
    }
    public void OnCollisionEnter(Collision other)
    {
        if (this.gameObject.tag == "part")
        {
            if (collisionCount == 2)
            {
                this.gameObject.transform.parent = null;
                this.gameObject.GetComponent<MeshCollider>().isTrigger = false;
                this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
            else
            {
                collisionCount++;
            }
        }
    }
}
