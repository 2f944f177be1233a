/*
 * Slides two half-screen panels, both drawn with the same texture, between off-screen positions
 * and the screen halves over one second. Start arms the motion. Step, called each frame,
 * interpolates the positions and flips State once the time runs out. OnGUI draws the panels at
 * their current positions.
 */
using UnityEngine;

public class TransitionView : GUIObject
{
	private const float _duration = 1;

	private readonly Texture _leftTex;
	private readonly Texture _rightTex;
	private float? _startTime;
	private TransitionState _state;
	private bool? _moving;

	private readonly float TexWidth = Screen.width / 2;
	private readonly float TexHeight = Screen.height;

	private readonly float _y;
	private float _leftX;
	private float _rightX;
	private readonly float _startLeftX;
	private readonly float _startRightX;
	private readonly float _endXLeft;
	private readonly float _endXRight;

	public TransitionView(TransitionState startState)
	{
		_state = startState;

		_leftTex = ResourcesLoader.Transition;
		_rightTex = ResourcesLoader.Transition;

		_y = 0;
		// Each panel starts 10 pixels beyond its screen edge, and the panels end meeting at the
		// horizontal center.
		_leftX = _startLeftX = -Screen.width/2.0f - 10;
		_rightX = _startRightX = Screen.width + 10;
		_endXLeft = 0;
		_endXRight = Screen.width/2.0f;
	}

	public TransitionState State
	{
		get { return _state; }
	}

	public bool Finished
	{
		// Stays false until Start has been called and one full run has completed.
		get { return _moving != null && _moving == false; }
	}


	public void Start()
	{
		_moving = true;
	}

	public void Step()
	{
		if (_moving == null || _moving == false)
			return;

		// The clock starts on the first Step after Start, not in Start itself.
		if (_startTime == null)
		{
			_startTime = Time.time;
		}

		float t = (Time.time - _startTime.Value)/_duration;

		if (t >= _duration)
		{
			_startTime = null;
			_moving = false;

			if (_state == TransitionState.Closed)
			{
				_state = TransitionState.Opened;
			}
			else
			{
				_state = TransitionState.Closed;
			}
			return;
		}

		// In the Opened state the panels move inward: on a 1920-wide screen at t = 0.5, the left
		// panel's x is halfway between -970 and 0, so -485.
		if (_state == TransitionState.Opened)
		{
			_leftX = Mathf.SmoothStep(_startLeftX, _endXLeft, t);
			_rightX = Mathf.SmoothStep(_startRightX, _endXRight, t);
		}
		if (_state == TransitionState.Closed)
		{
			_leftX = Mathf.SmoothStep(_endXLeft, _startLeftX, t);
			_rightX = Mathf.SmoothStep(_endXRight, _startRightX, t);
		}
	}

	public void OnGUI()
	{
		GUI.DrawTexture(new Rect(_leftX, _y, TexWidth, TexHeight), _leftTex);
		GUI.DrawTexture(new Rect(_rightX, _y, TexWidth, TexHeight), _rightTex);
	}
}
