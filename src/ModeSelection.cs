/*
 * Provides the mode selection buttons. Each plays the click sound, shows the loading overlay and
 * loads a scene. The level selection route sets activeMode 1, and the direct gameplay route sets
 * activeMode 2.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour
{

    public AudioSource btnSound;
    public GameObject loading;
    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape;
    }

    public void toLevelSelection()
    {
        btnSound.Play();
        loading.SetActive(true);
        GameConstants.activeMode = 1;
        Application.LoadLevel("LevelSelection");
    }

    public void toMainMenu()
    {
        btnSound.Play();
        loading.SetActive(true);
        Application.LoadLevel("MainMenu");
    }

    public void toGamePlay()
    {
        btnSound.Play();
        loading.SetActive(true);
        GameConstants.activeMode = 2;
        Application.LoadLevel("GamePlay");
    }
}
