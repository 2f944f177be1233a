/*
 * Starts the game only when the screen is exactly 1280 by 720. On any other size, each GUI pass
 * draws the Waba texture over the whole screen and quits when Q is held. Otherwise Start sets up
 * global state once, and every OnGUI call is handed to SceneManager.
 */
using UnityEngine;

public class Boot : MonoBehaviour
{
    public AudioSource BGSound;
    public AudioSource SFXSound;

    bool runningWaba;
    Texture2D Waba;

    void Start()
    {
        if (Screen.width == 1280 && Screen.height == 720)
        {
             Initialize();
        }
        else
        {
             runningWaba = true;
             Waba = Resources.Load<Texture2D>("other/waba");
        }
    }

    void OnGUI()
    {
        if (runningWaba)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Waba);
            if (Input.GetKey(KeyCode.Q))
            {
                Application.Quit();
            }
        }
        else
        {
            SceneManager.OnGUI();
        }
    }

    void Initialize()
    {
        // Keeps the application updating while its window has lost focus.
        Application.runInBackground = true;
        JewelRandom.ChangeSeed(null);
        Audio.BGPlayer = BGSound;
        Audio.SFXPlayer = SFXSound;
    }
}
