/*
 * Blinks two light groups in turn. showFirstLight and showSecondLight each turn one group on and
 * the other off, then schedule the opposite method after frequency seconds. Start begins with the
 * first group.
 */
using UnityEngine;

public class BackLightsEffect : MonoBehaviour {

    public Light[] firstLights;
    public Light[] secondLights;
    public float frequency = 0.5f;
    void Start () {
        showFirstLight();
    }

    public void showFirstLight()
    {
        // Both loops index secondLights by firstLights.Length, so secondLights needs at least as
        // many entries.
        for(int x=0;x< firstLights.Length; x++)
        {
            firstLights[x].gameObject.SetActive(true);
            secondLights[x].gameObject.SetActive(false);

        }
        Invoke("showSecondLight", frequency);
    }

    public void showSecondLight()
    {
        for (int x = 0; x < firstLights.Length; x++)
        {
            firstLights[x].gameObject.SetActive(false);
            secondLights[x].gameObject.SetActive(true);

        }
        Invoke("showFirstLight", frequency);
    }
}
