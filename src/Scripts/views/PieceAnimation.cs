using UnityEngine;

/// <summary>
/// Data merge for the different gem animations.
/// </summary>
public abstract class PieceAnimation
{
    /// <summary>
    /// Begining of the animation.
    /// </summary>
    protected float? _startTime;

    /// <summary>
    /// Index I is needed, for example, in DrawElement.
    /// </summary>
    protected readonly int IndexI;

    /// <summary>
    /// Index J is needed, for example, in DrawElement.
    /// </summary>
    protected readonly int IndexJ;

    protected float _duration = 0.5f;

    protected PieceAnimation(Board.Point index)
    {
        IndexI = index.Y;
        IndexJ = index.X;
    }

    /// <summary>
    /// Step needs to be implemented by all the different animations.
    /// </summary>
    public abstract void Step();

    /// <summary>
    /// Finished needs to be implemented by all the different animations.
    /// </summary>
    public abstract bool Finished { get; }

    /// <summary>
    /// Do the last touches to prevent strange movements.
    /// </summary>
    public abstract void DoWhenFinished();

    /// <summary>
    /// Checks animation's duration.
    /// Values below 0.1 are replaced by 1.
    /// It's 0.5 by default.
    /// </summary>
    public float Duration
    {
        get { return _duration; }
        set
        {
            if (value < 0.1)
            {
                value = 1;
            }

            _duration = value;
        }
    }

    /// <summary>
    /// Lambda function that acknowledges float errors.
    /// </summary>
    /// <param name="a">First value.</param>
    /// <param name="b">Second value.</param>
    public static bool LambdaEquals(float a, float b)
    {
        return Mathf.Abs(a - b) < 0.01f;
    }
}
