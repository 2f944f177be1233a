using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pause menu GUI.
/// </summary>
public class PauseMenu : GUIObject
{
    // Menu's base position (center)
    private Vector2 _buttonPos;

    // Default button size
    private float _buttonWidth;
    private float _buttonHeight;

    // Label size
    private float _labelWidth;
    private float _labelHeight;

    // All the buttons to be displayed
    private IList<PauseMenuButton> _buttons;

    // Label's visibility
    private bool _visibleLabel;

    /// <summary>
    /// Label's position.
    /// </summary>
    private Rect _labelPos;

    /// <summary>
    /// Hint button reference.
    /// </summary>
    private HintButtonView _hintButton;

    /// <summary>
    /// Board reference, instance of our board.
    /// </summary>
    private BoardView _boardView;

    /// <summary>
    /// Initiaize variables and create each button.
    /// </summary>
    public PauseMenu()
    {
        // Base positions and dimensions
        _buttonPos    = new Vector2(Screen.width / 2, Screen.height / 2);
        _buttonWidth  = 204;
        _buttonHeight = 81;
        _labelWidth   = 315;
        _labelHeight  = 90;

        // Init our list of buttons
        _buttons = new List<PauseMenuButton>();

        // Create buttons
        var restartButton = MakeRestartButton();
        var leaveButton    = MakeLeaveButton();

        // Add to our list
        _buttons.Add(restartButton);
        _buttons.Add(leaveButton);

        // Label's visibility and position
        _visibleLabel = false;
        _labelPos     = new Rect(_buttonPos.x - _labelWidth / 2,
                                 _buttonPos.y - 2 * _labelHeight,
                                 _labelWidth, _labelHeight);
    }

    ~PauseMenu()
    {
        _buttons.Clear();
        _hintButton = null;
        _boardView  = null;
    }

    /// <summary>
    /// Checks if any button is animating.
    /// </summary>
    public bool Animating
    {
        get
        {
            // If any button is animating, PauseMenu is animating
            foreach (var button in _buttons)
            {
                if (button.Animating)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Draws every button and label if they are visible.
    /// </summary>
    public void OnGUI()
    {
        // First draw the label, if possible
        if (_visibleLabel)
        {
            GUI.DrawTexture(_labelPos, ResourcesLoader.PauseLabel);
        }

        // Draw each button
        foreach (var button in _buttons)
        {
            button.OnGUI();
        }
    }

    /// <summary>
    /// Sets hint button value only.
    /// </summary>
    public HintButtonView HintButton { set { _hintButton = value; } }

    /// <summary>
    /// Gets or sets board instance.
    /// </summary>
    public BoardView Board { get { return _boardView; } set { _boardView = value; } }

    /// <summary>
    /// Shows the label and every button.
    /// </summary>
    public void TurnVisible() { _visibleLabel = true; foreach (var button in _buttons) button.Visible = true; }

    /// <summary>
    /// Hides the label and every button.
    /// </summary>
    public void TurnInvisible() { _visibleLabel = false; foreach (var button in _buttons) button.Visible = false; }

    /// <summary>
    /// Method to create restart button.
    /// </summary>
    /// <returns>RestartButton</returns>
    private PauseMenuButton MakeRestartButton()
    {
        // Position and dimension
        var pos = new Rect(_buttonPos.x - _buttonWidth / 2,
                           _buttonPos.y - _buttonHeight / 2,
                           _buttonWidth, _buttonHeight);

        // Action to be executed
        System.Action onClick = () =>
        {
            // Resets board
            _boardView.Reset();

            // Enables hint button again
            _hintButton.Reset();
        };

        var restartButton = new PauseMenuButton(pos, onClick, true)
                            {
                                NormalTex = ResourcesLoader.RestartButton,
                                HoverTex  = ResourcesLoader.RestartButtonHover,
                                Visible   = false
                            };
        return restartButton;
    }

    /// <summary>
    /// Method to create leave button.
    /// </summary>
    /// <returns>LeaveButton</returns>
    private PauseMenuButton MakeLeaveButton()
    {
        // Position and dimension
        var pos = new Rect(_buttonPos.x - _buttonWidth/2,
                           _buttonPos.y - _buttonHeight/2 + _buttonHeight + 2,
                           _buttonWidth, _buttonHeight);

        // Action to be executed
        System.Action onClick = () =>
        {
            // Starts LevelSelect scene
            SceneManager.StartScene(SceneType.LevelSelect, Board.Type);
        };

        var leaveButton = new PauseMenuButton(pos, onClick, fromLeft: false)
                          {
                              NormalTex = ResourcesLoader.LeaveButton,
                              HoverTex  = ResourcesLoader.LeaveButtonHover,
                              Visible   = false
                          };
        return leaveButton;
    }
}
