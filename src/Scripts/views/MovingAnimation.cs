using UnityEngine;

/// <summary>
/// Controls a piece's movement.
/// </summary>
public class MovingAnimation : PieceAnimation
{
    // Initial and end positions only in floats
    // We don't need a Vector2
    private readonly float _startX;
    private readonly float _startY;
    private readonly float _endX;
    private readonly float _endY;

    // Current running position
    private float _currentX;
    private float _currentY;

    /// <summary>
    /// Inits variables.
    /// </summary>
    /// <param name="from">Matrix' starting position.</param>
    /// <param name="to">Matrix' ending position.</param>
    /// <param name="piecesPos">Position matrix.</param>
    public MovingAnimation(Board.Point from, Board.Point to, Math.Matrix<Vector2> piecesPos) : base(from)
    {
        _startX = piecesPos.At(@from.X, @from.Y).x;
        _startY = piecesPos.At(@from.X, @from.Y).y;
        _endX   = piecesPos.At(to.X, to.Y).x;
        _endY   = piecesPos.At(to.X, to.Y).y;

        // Current position will start at the initial positions
        _currentX = _startX;
        _currentY = _startY;

        Duration  = 0.3f;
    }

    /// <summary>
    /// Gets X-coordinate.
    /// </summary>
    public float CurrentX
    {
        get { return _currentX; }
    }

    /// <summary>
    /// Gets Y-coordinate.
    /// </summary>
    public float CurrentY
    {
        get { return _currentY; }
    }

    /// <summary>
    /// Equals SmoothStep function between lower and upper.
    /// </summary>
    public override void Step()
    {
        // Init time only at the beginning
        if (!_startTime.HasValue)
        {
            _startTime = Time.time;
        }

        // Time interpolator
        var interpolator = (Time.time - _startTime.Value) / Duration;

        // Current X and Y positions using SmoothStep equation
        _currentX = Mathf.SmoothStep(_startX, _endX, interpolator);
        _currentY = Mathf.SmoothStep(_startY, _endY, interpolator);
    }

    /// <summary>
    /// Set values to the end ones.
    /// If we dont do this, we might get a difference in the final position.
    /// </summary>
    public override void DoWhenFinished()
    {
        _currentX = _endX;
        _currentY = _endY;
    }

    /// <summary>
    /// Detects whether the movement has finished.
    /// Acknowledges float errors.
    /// </summary>
    public override bool Finished
    {
        get { return LambdaEquals(_endX, CurrentX) && LambdaEquals(_endY, CurrentY); }
    }

    /// <summary>
    /// Gets I value.
    /// </summary>
    public int StartI
    {
        get { return IndexI; }
    }

    /// <summary>
    /// Gets J value.
    /// </summary>
    public int StartJ
    {
        get { return IndexJ; }
    }
}
