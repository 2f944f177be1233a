/*
 * A button tied to one board and the menu that owns it, which shuffles the board when clicked.
 */
using UnityEngine;

public class ShuffleMenuButton : Button
{
	private BoardView _board;
	private ShuffleMenu _menu;	
	
	public ShuffleMenuButton(BoardView board, Rect pos, ShuffleMenu menu)	
	{		
		_board = board;			
		_pos = pos;
		_menu = menu;							
	}
	
	~ShuffleMenuButton()
	{
		_board = null;
		_menu = null;
	}
	
	public override void DoForwardActions()
	
	{

	}
	
	/// <summary>
	/// After shuffling, it hides the menu and passes false to the board model timer's Pause.
	/// </summary>
	public override void OnClick()
	
	{
		_board.Shuffle();
		_menu.TurnInvisible();
		
		_board.Model.Timer.Pause(false);
	}
	
	public override bool ExtraClickConditions() { return true; }
		
}
