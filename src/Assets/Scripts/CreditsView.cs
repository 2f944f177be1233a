/*
 * Draws the credits image at fixed 1280x720 coordinates. It then draws a 32-pixel back button to
 * the title screen, 5 pixels in from the bottom-right corner, on top of it.
 */
using UnityEngine;

public class CreditsView : GUIObject
{
    private readonly SceneSelectionButton _back;

    public CreditsView()
    {
        _back = new SceneSelectionButton(SceneType.TitleScreen);
        _back.Position = new Rect(Screen.width - 32 - 5, Screen.height - 32 - 5, 32, 32);
        _back.NormalTex = ResourcesLoader.BackButton;
        _back.HoverTex = ResourcesLoader.BackButtonHover;
    }

    public void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, 1280, 720), ResourcesLoader.Credits);
        _back.OnGUI();
    }
}
