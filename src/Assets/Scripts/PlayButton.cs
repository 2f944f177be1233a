/*
 * Records clicks instead of acting on them. OnClick only sets a flag, which the caller reads
 * through Clicked, clears with Unclick and follows with StartNewScene for the stored board type.
 * That type is Starters until ChangeType is called.
 */
using UnityEngine;

public class PlayButton : Button
{
    private const int Width = 178;
    private const int Height = 68;

    private BoardType _type;
    private bool _clicked;

    public PlayButton(LevelManager manager, Vector2 pos)
    {
        _type = BoardType.Starters;
        NormalTex = ResourcesLoader.PlayButton;
        HoverTex = ResourcesLoader.PlayButtonHover;
        // Centres the 178x68 button on pos; for example, pos (640, 360) gives a top-left corner of
        // (551, 326).
        _pos = new Rect(pos.x - Width / 2, pos.y - Height / 2, Width, Height);
    }

    public override void DoForwardActions() { /* does nothing */ }

    public void ChangeType(BoardType type)
    {
        _type = type;
    }

    public bool Clicked
    {
        get
        {
            return _clicked;
        }
    }

    public void Unclick()
    {
        _clicked = false;
    }

    public void StartNewScene()
    {
        SceneManager.StartScene(SceneType.Board, _type);
    }

    public override void OnClick()
    {
        _clicked = true;
    }

    public override bool ExtraClickConditions() { return true; }
}
