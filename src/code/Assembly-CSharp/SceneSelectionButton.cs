/*
 * A button that starts a scene, with an optional board type.
 */
using UnityEngine;

public class SceneSelectionButton : Button
{
    private readonly SceneType  _scene;
    private readonly BoardType? _board;

    public SceneSelectionButton(SceneType scene, BoardType? board = null)
    {
        _scene   = scene;
        _board   = board;
    }
    public override void DoForwardActions()
    {
    }

    public override void OnClick()
    {
        // With no board given, the scene starts with BoardType.Starters.
        if (!_board.HasValue) SceneManager.StartScene(_scene, BoardType.Starters);
        else SceneManager.StartScene(_scene, _board.Value);
    }

    public override bool ExtraClickConditions()
    {
        return true;
    }

    public Rect Position {
        get { return _pos; }
        set { _pos = value; }
    }
}
