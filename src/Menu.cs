/*
 * Buttons call the GoTo methods to fade into a named scene through the scene transistor, and Quit
 * closes the application. Pressing Escape opens the quit panel.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    public SceneTransistor sceneTransis;


    [SerializeField]
    UiPanel uiPnlQuit;


    public void GoToPlay()
    {
        sceneTransis.FadeToScene("main", false);
    }

    public void GoToStore()
    {
        sceneTransis.FadeToScene("store", false);
    }

    public void GoToStats()
    {
        sceneTransis.FadeToScene("stats", false);
    }

    public void GoToTutorial()
    {
        sceneTransis.FadeToScene("tutorial", false);
    }

    public void Quit()
    {
        Application.Quit();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            uiPnlQuit.Show();
        }
    }
}
