using UnityEngine;

public class DestructibleParts : MonoBehaviour
{

    public GameObject[] carParts;
    int partNum1, partNum2;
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
            if (partNum2 == 2)
            {
                this.gameObject.transform.parent = null;
                this.gameObject.GetComponent<MeshCollider>().isTrigger = false;
                this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                GameConstants.hitCount++;
                GameConstants.parkingCount += 100;
                GameObject txt = Instantiate(gpm.damageTxt, gpm.damageTxtPOS.transform.position, gpm.damageTxtPOS.transform.rotation) as GameObject;
                txt.transform.parent = gpm.damageTxtPOS.transform;
                Destroy(txt, 5f);
            }
            else
            {
                partNum2++;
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
            if (partNum1 == 2)
            {
                this.gameObject.transform.parent = null;
                this.gameObject.GetComponent<MeshCollider>().isTrigger = false;
                this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
            else
            {
                partNum1++;
            }
        }
    }
}
