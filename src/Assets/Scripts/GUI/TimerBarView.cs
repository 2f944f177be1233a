/*
 * Draws a countdown bar below the board on each GUI pass: OnGUI recomputes the remaining fraction
 * from the board's Timer, then draws a black background, a colored bar scaled to that fraction, an
 * overlay texture and a centered minutes:seconds label. The fraction sets both the bar color and
 * the label color, and the first time the bar turns red the audio pitch is raised once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerBarView : GUIObject
{
	private readonly float _maxWidth;
	private IList<Texture> _colors;
	private Texture _backgroundColor;
	private Texture _effect;
	private Timer _timer;
	private Vector2 _pos;
	private float _height;
	private float _percentage;
		
	private GUIStyle _clockStyleBlack;
	private GUIStyle _clockStyleWhite;
	
	private bool _audioPitchChanged;
	
	public TimerBarView(BoardView board)
	
	{
		_timer = board.Model.Timer;		
		// The full bar width equals the board's width, so the bar lines up with the board edges.
		_maxWidth = board.CellDimension * Board.Dimension;
		
		_colors = new List<Texture>(); // Green --> Yellow --> Red
		_colors.Add(BoardView.GetColorTex(0.0f, 1.0f, 0.0f, 1.0f)); _colors.Add(BoardView.GetColorTex(1.0f, 1.0f, 0.0f, 1.0f)); _colors.Add(BoardView.GetColorTex(1.0f, 0.0f, 0.0f, 1.0f)); 
		_backgroundColor = BoardView.GetColorTex(0.0f, 0.0f, 0.0f, 1.0f);
		_effect = ResourcesLoader.TimerBar;
		
		// Be consistent with the size of the board
		_pos = new Vector2(board.Position.x, board.Position.y + _maxWidth + 5.0f);
		_height = 20.0f; 
		_percentage = 1.0f;
		
		_clockStyleBlack = new GUIStyle();
		_clockStyleBlack.font = ResourcesLoader.DigitalClockFont; 
		_clockStyleBlack.normal.textColor = Color.black;
		
		_clockStyleWhite = new GUIStyle();
		_clockStyleWhite.font = ResourcesLoader.DigitalClockFont;
		_clockStyleWhite.normal.textColor = Color.white;
	}
	
	~TimerBarView()
	
	{
		_colors.Clear();
		_backgroundColor = null;
		_effect = null;
		_timer = null;
		_clockStyleBlack = null;
		_clockStyleWhite = null;
	}
	
	
	public float Width { get { return _maxWidth * _percentage; } } 
	
	public Texture BarColor
	
	{
		get
		{	
			// Reading this getter has a side effect: with 30 of 120 seconds left the fraction is
			// 0.25, which skips both bands, returns red and sets the pitch once.
			if(_percentage <= 1.0f && _percentage > 0.5)
				
				return _colors[0];
			
			else if(_percentage <= 0.5 && _percentage > 0.25)
				
				return _colors[1];
			
			else 
			
				if(!_audioPitchChanged) { Audio.ChangePitch(1.2f); _audioPitchChanged = true; }
			
				return _colors[2];
		}
	}
			
	public void OnGUI()
	
	{	
		// This must run before Width and BarColor are read, since both depend on the fraction.
		_percentage = _timer.RemainingSeconds / _timer.TotalSeconds;		
				
		Rect pos = new Rect(_pos.x, _pos.y, _maxWidth, _height);
		GUI.DrawTexture(pos, _backgroundColor);
		GUI.DrawTexture(new Rect(_pos.x, _pos.y, Width, _height), BarColor);	
		GUI.DrawTexture(pos, _effect);
		
		GUIStyle style; if(_percentage <= 0.5) style = _clockStyleWhite; else style = _clockStyleBlack;
				
		GUI.Label(new Rect(_pos.x + _maxWidth / 2 - 15.0f , _pos.y - 1.0f, _maxWidth / 2, _pos.y), FormatedTime, style);			
	}
	
	private string FormatedTime

	{
		get 
		{
			// For example, 75.9 remaining seconds gives minutes 1 and seconds 15.
			var minutes = (int)(_timer.RemainingSeconds / 60.0f);
			var seconds = (int)(_timer.RemainingSeconds % 60.0f);			
			
			return BallMeterView.FormatNumber(minutes, 1) + ":" + BallMeterView.FormatNumber(seconds, 2);
		}				
	}
}
