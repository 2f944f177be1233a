using UnityEngine;

/// <summary>
/// Extra pause menu buttons.
/// </summary>
public class PauseMenuButton : Button
{
    /// <summary>
    /// Duration for the lerp.
    /// </summary>
    private const float MovementDuration = 0.8f;

    /// <summary>
    /// OnClick method that changes.
    /// </summary>
    private System.Action _onClick;

    /// <summary>
    /// Original X-coordinate.
    /// </summary>
    private readonly float _startX;

    /// <summary>
    /// Wanted X-coordinate.
    /// </summary>
    private readonly float _endX;

    /// <summary>
    /// Start time.
    /// </summary>
    private float? _startTime;

    /// <summary>
    /// Is the button animatinf=g from left (true) or rigth (false).
    /// </summary>
    private readonly bool _fromLeft;

    /// <summary>
    /// Data initialization.
    /// </summary>
    /// <param name="pos">Button's position.</param>
    /// <param name="onClick">OnClick method that changes depending on the button.</param>
    /// <param name="fromLeft">Where does the button come from.</param>
    public PauseMenuButton(Rect pos, System.Action onClick, bool fromLeft = true)
    {
        _fromLeft = fromLeft;

        // From left, begins to the left of the screen (negative because of width)
        if (_fromLeft)
        {
            _startX = -pos.width;
        }

        // From right, begins to the rigth of the screen
        else
        {
            _startX = Screen.width;
        }

        _endX          = pos.x;
        pos.Set(_startX, pos.y, pos.width, pos.height);
        _pos           = pos;
        _onClick       = onClick;
    }

    ~PauseMenuButton()
    {
        _onClick = null;
    }

    /// <summary>
    /// Detects whether the button is animating.
    /// </summary>
    public bool Animating
    {
        get { return _startTime.HasValue && _pos.x != _endX;  }
    }

    /// <summary>
    /// Method that animates the movement.
    /// </summary>
    public override void DoForwardActions()
    {
        // If it doesnt appear on screen, it doesnt move
        if (!Visible)
        {
            return;
        }

        // Starting time
        if (!_startTime.HasValue)
        {
            _startTime = Time.time;
        }

        // Interpolation time
        var t = (Time.time - _startTime.Value) / MovementDuration;

        // Calculate next x-position using a smooth step interpolation
        var x = Mathf.SmoothStep(_startX, _endX, t);

        // Change position
        _pos.Set(x, _pos.y, _pos.width, _pos.height);
    }

    /// <summary>
    /// Changes Visibility. Any running animation is stopped and
    /// the button goes back to its start position.
    /// </summary>
    /// <param name="newValue"></param>
    protected override void OnChangeVisibility(bool newValue)
    {
        base.OnChangeVisibility(newValue);

        // Animation (if any) will restart
        _startTime = null;
        _pos.Set(_startX, _pos.y, _pos.width, _pos.height);
    }

    /// <summary>
    /// We do have to execute the OnClick action.
    /// </summary>
    public override void OnClick()
    {
        // Execute instance action
        _onClick();
    }

    /// <summary>
    /// There are no extra conditions.
    /// </summary>
    /// <returns></returns>
    public override bool ExtraClickConditions()
    {
        return true;
    }
}
