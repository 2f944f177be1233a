using UnityEngine;

/// <summary>
/// Pause button view.
/// </summary>
public class PauseButtonView : Button
{
    private BoardView _boardView;

    /// <summary>
    /// Initialization of our variables.
    /// </summary>
    /// <param name="board"></param>
    public PauseButtonView(BoardView board)
    {
        _boardView = board;
        NormalTex  = ResourcesLoader.PauseButton;
        HoverTex   = ResourcesLoader.PauseButtonHover;

        const float width  = 171;
        const float height = 63;

        // Same row as the hint button, but centred six cells in instead of two.
        _pos = new Rect(board.Position.x + board.CellDimension * 6 - width / 2f,
                        board.Position.y + board.CellDimension * Board.Dimension + 40,
                        width, height);
    }

    ~PauseButtonView()
    {
        _boardView = null;
    }

    public override void DoForwardActions()
    {
    }

    /// <summary>
    /// Pauses game for user and resets tint cell.
    /// </summary>
    public override void OnClick()
    {
        _boardView.AlternateUserPause();
        // Clearing cell colours also removes a tinted hint cell when pausing or resuming.
        _boardView.ResetCellColors();
    }

    /// <summary>
    /// Clicking possible only if there are possible moves and the game is not paused externally.
    /// </summary>
    /// <returns></returns>
    public override bool ExtraClickConditions()
    {
        var model = _boardView.Model;
        // Timer.Paused is not checked, so this button can also resume the game. It is blocked
        // while the initial counter runs.
        return !model.Timer.Finished && model.HasPossibleMoves() && !_boardView.RunningInitialCounter;
    }
}
