using UnityEngine;

/// <summary>
/// Tip button view.
/// </summary>
public class HintButtonView : Button
{
    /// <summary>
    /// Mini ball's dimension.
    /// </summary>
    private const float BallDimension = 12f;

    /// <summary>
    /// Instance of the board we are using.
    /// </summary>
    private BoardView _boardView;

    /// <summary>
    /// Balls position.
    /// </summary>
    private Vector2 _ballsPos;

    /// <summary>
    /// Distance between each sprite.
    /// </summary>
    private float _ballDeltaX;

    /// <summary>
    /// Remaining tips for the player.
    /// </summary>
    private int _remainingHints;

    /// <summary>
    /// Inits models variables.
    /// </summary>
    /// <param name="board"></param>
    public HintButtonView(BoardView board)
    {
        _boardView = board;
        NormalTex = ResourcesLoader.HintButton;
        HoverTex  = ResourcesLoader.HintButtonHover;

        const float width  = 171;
        const float height = 63;

        // Centres the button on a point two cells in from the board's left edge, 40 units below
        // the board's bottom row.
        _pos = new Rect(board.Position.x + board.CellDimension * 2 - width / 2f,
                        board.Position.y + board.CellDimension * Board.Dimension + 40,
                        width, height);

        // Mini balls sit 57 right and 45 down inside the button. At 17 apart and 12 wide, the
        // fifth ball (i = 4) spans 125 to 137 of the 171 width.
        _ballsPos     = new Vector2(_pos.x + 57f, _pos.y + 45);
        _ballDeltaX   = 17;
        // Starting hint count. Reset must use the same value.
        _remainingHints = 5;
    }

    ~HintButtonView()
    {
        _boardView = null;
    }

    /// <summary>
    /// Overring this method to get the remaining tips.
    /// </summary>
    public override void DoForwardActions()
    {
        // Draw avaliable tips
        for (var i = 0; i < _remainingHints; ++i)
        {
            // One mini ball is drawn per remaining hint. At zero hints nothing is drawn.
            GUI.DrawTexture(new Rect(_ballsPos.x + _ballDeltaX * i,
                                     _ballsPos.y, BallDimension, BallDimension),
                                     ResourcesLoader.PokeBallMini);
        }
    }

    /// <summary>
    /// Executes the HIT effect. A tip cannot be called if other is alerady up.
    /// </summary>
    public override void OnClick()
    {
        // Only one hint cell may be tinted at a time. Clicking while one is shown uses no hint.
        if (!_boardView.HintCellIsTinted())
        {
            _boardView.TintHintCell();
            _remainingHints--;
        }
    }

    /// <summary>
    /// Paused or game finished, cant click.
    /// </summary>
    /// <returns></returns>
    public override bool ExtraClickConditions()
    {
        // Pause and timer stop has nothing to do with animation
        // Pause might be the user or the game (loose or win pauses)
        var model = _boardView.Model;
        // Clicks are refused once no hints remain, as well as while paused or finished.
        return !model.Timer.Paused && !model.Timer.Finished && _remainingHints > 0;
    }

    /// <summary>
    /// Resets hints for a new game.
    /// </summary>
    public void Reset()
    {
        _remainingHints = 5;
    }
}
