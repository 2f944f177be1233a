/*
 * Animates a piece from its own cell position out to a target cell's position and back, easing
 * each 0.3-second leg with SmoothStep. Step works out the current coordinates from elapsed time
 * and switches legs once the outward leg completes. Finished becomes true only on the return leg
 * when the coordinates match the start again, and DoWhenFinished then snaps them exactly to the
 * start.
 */
using Math;
using UnityEngine;

/// <summary>
/// Represents a boomerang animation, that creates a curved effect in a piece's fall.
/// </summary>
public sealed class BoomerangAnimation : PieceAnimation
{
    private readonly float _initialX, _initialY,
    _halfwayX, _halfwayY;
    private float _currentX, _currentY;
    private bool _reachedHalfway;

    public BoomerangAnimation(Board.Point from, Board.Point to, Matrix<Vector2> piecesPos)
        : base(from)
    {
        _reachedHalfway = false;

        _initialX = piecesPos.At(from.X, from.Y).x;
        _initialY = piecesPos.At(from.X, from.Y).y;

        _halfwayX = piecesPos.At(to.X, to.Y).x;
        _halfwayY = piecesPos.At(to.X, to.Y).y;

        _currentX = _initialX;
        _currentY = _initialY;

        Duration = 0.3f;
    }

    public float CurrentX => _currentX;

    public float CurrentY => _currentY;

    public int StartI => IndexI;

    public int StartJ => IndexJ;

    public override void Step()
    {
        // The start time is taken from the first Step call, so the clock begins when the animation
        // is first stepped.
        _startTime ??= Time.time;
        float t = (Time.time - (float)_startTime) / Duration;
        if (!_reachedHalfway)
        {
            _currentX = Mathf.SmoothStep(_initialX, _halfwayX, t);
            _currentY = Mathf.SmoothStep(_initialY, _halfwayY, t);
            if (t >= 1f)
            {
                _reachedHalfway = true;
                // Clearing the start time makes the next Step restart the clock, so the return leg
                // also runs from t = 0 over the full duration.
                _startTime = null;
            }

        }
        else
        {
            _currentX = Mathf.SmoothStep(_halfwayX, _initialX, t);
            _currentY = Mathf.SmoothStep(_halfwayY, _initialY, t);
        }
    }

    public override void DoWhenFinished()
    {
        _currentX = _initialX;
        _currentY = _initialY;
    }

    public override bool Finished
    {
        get
        {
            // Before the halfway point the piece may pass its start position, so a match there
            // does not end the animation.
            if (!_reachedHalfway) return false;
            return
            LambdaEquals(_initialX, this.CurrentX) &&
            LambdaEquals(_initialY, this.CurrentY);
        }
    }
}
