/*
 * Fades a board piece in or out over 0.3 seconds: the constructor sets the alpha range and records
 * the piece's position, Step advances the alpha, and Finished reports reaching the end value.
 */
using static Board;
using Math;
using UnityEngine;

public class AlphaAnimation : PieceAnimation
{
    private readonly bool _increasing;

    private readonly float _startAlpha;
    private readonly float _endAlpha;
    private float _currentAlpha;
    public readonly float PositionX;
    public readonly float PositionY;
    public readonly int I;
    public readonly int J;

    public AlphaAnimation(Point point, Matrix<Vector2> piecesPos, bool increasing) : base(point)
    {
        _increasing = increasing;
        if (_increasing)
        {
            _endAlpha = 1;
            _startAlpha = 0;
        }
        else
        {
            _endAlpha = 0;
            _startAlpha = 1;
        }

        PositionX = piecesPos.At(point.X, point.Y).x;
        PositionY = piecesPos.At(point.X, point.Y).y;
        I = IndexI;
        J = IndexJ;
        _currentAlpha = _startAlpha;
        Duration = 0.3f;
    }

    public override void Step()
    {
        // The first Step fixes the start time, so timing begins at stepping, not construction.
        _startTime = _startTime ?? Time.time;
        float percentOfCompletion = (Time.time - _startTime.Value)/Duration;

        // SmoothStep clamps the fraction to [0,1]: 0.15 s into a fade-in gives 0.5; past 0.3 s
        // alpha holds at the end.
        _currentAlpha = Mathf.SmoothStep(_startAlpha, _endAlpha, percentOfCompletion);
    }

    public override void DoWhenFinished()
    {
        _currentAlpha = _endAlpha;
    }

    public override bool Finished
    {
        get { return LambdaEquals(_currentAlpha, _endAlpha); }
    }

    public float CurrentAlpha
    {
        get { return _currentAlpha; }
    }
}
