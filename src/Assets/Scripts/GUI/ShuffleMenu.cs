/*
 * Shows a centered 305x140 background texture and a shuffle button, both hidden until TurnVisible
 * is called. The Board setter creates the button, so it must be assigned before OnGUI, TurnVisible
 * or TurnInvisible, which all use the button.
 */
using UnityEngine;

public class ShuffleMenu : GUIObject
{
	private readonly Texture _background;
	private ShuffleMenuButton _button;
	private bool _visibleBackground;
	private readonly Rect _pos;
	
	public ShuffleMenu()
	
	{
		_visibleBackground = false;
		
		var width = 305.0f;
		var height = 140f;
		
		// Centers the panel: on a 1920x1080 screen x = 960 - 152.5 = 807.5 and y = 540 - 70 = 470.
		_pos = new Rect(Screen.width / 2 - width / 2.0f, Screen.height / 2 - height / 2.0f, width, height);
		_background = ResourcesLoader.ShuffleBackground;	
	}
	
	
	~ShuffleMenu()
	
	{
		_button = null;
	}

	
	public void OnGUI()
	
	{
		if(_visibleBackground)

			GUI.DrawTexture(_pos, _background);

		if(_button.Visible)

			_button.OnGUI();
	}

	
	
	public BoardView Board
	
	{
	
		set
		
		{
			var width = 171.00f;
			var height = 63.00f;
			
			// Dividing the height by 6 instead of 2 puts the button lower than true center: for
			// 1080 pixels, y = 540 - 10.5 = 529.5.
			var pos = new Rect(Screen.width / 2 - width / 2.0f, Screen.height / 2 - height / 6.0f, width, height);
			
			_button = new ShuffleMenuButton(value, pos, this);
			_button.NormalTex = ResourcesLoader.ShuffleButton;
			_button.HoverTex = ResourcesLoader.ShuffleButtonHover;		
			_button.Visible = false;
							
		}
	}

	public void TurnVisible() { _visibleBackground = true; _button.Visible = true; }
	public void TurnInvisible() { _visibleBackground = false; _button.Visible = false; }
}
