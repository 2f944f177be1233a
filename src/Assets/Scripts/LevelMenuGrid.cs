/*
 * A grid with one button per BoardType, in rows of five, plus a scene transition triggered by the
 * play button. Each OnGUI call first advances the transition and starts it if play was clicked.
 * Once the transition has finished, it asks the play button for the new scene. Until then it draws
 * the buttons and a mini Poké Ball on each level whose Pokémon are all captured.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelMenuGrid : GUIObject
{
    #region private fields
    private TransitionView _transitionView;
    private PlayButton _playButtonView;
    private readonly LevelInfo _levelInfoArea;
    private readonly IList<LevelButton> _buttons;
    private readonly IDictionary<BoardType, Rect> _miniBallPos;
    private readonly Vector2 _gridPos;
    #endregion

    #region constructor
    public LevelMenuGrid(LevelInfo levelInfoArea, TransitionView transition, PlayButton playButton, Background bg)
    {
        _levelInfoArea = levelInfoArea;
        _buttons = new List<LevelButton>();
        _gridPos = new Vector2(10, 50);
        _miniBallPos = new Dictionary<BoardType, Rect>();
        _transitionView = transition;
        _playButtonView = playButton;
        int c = 0;
        float x = _gridPos.x;
        float y = _gridPos.y;
        foreach (BoardType type in EnumUtil.GetValues<BoardType>())
        {
            // For example, c = 0 gives (10, 155), c = 1 to 4 give x = 266, 522, 778, 1034, and c =
            // 5 starts a new row at (10, 260).
            if (c % 5 == 0)
            {
                x = _gridPos.x;
                y += 105;
            }
            else
            {
                x += 256;
            }
            LevelButton button = new LevelButton(_levelInfoArea, type, bg, new Vector2(x, y));
            // Locked levels keep the button's default state.
            if (_levelInfoArea.GetLevel(type).Available)
            {
                button.TurnAvailable();
            }
            // The mini ball marker is 12 px and sits at the button's top-left corner.
            _miniBallPos.Add(type, new Rect(x, y, 12, 12));
            _buttons.Add(button);
            c++;
        }
    }

    ~LevelMenuGrid()
    {
        _playButtonView = null;
        _transitionView = null;
        _buttons.Clear();
        _miniBallPos.Clear();
    }
    #endregion

    public void OnGUI()
    {
        _transitionView.Step();

        if (_playButtonView.Clicked)
        {
            _transitionView.Start();
            // The click is cleared so the transition is started only once per press.
            _playButtonView.Unclick();
        }

        // After the transition finishes, the buttons are no longer drawn, and StartNewScene is
        // called on every OnGUI call while Finished stays true.
        if (_transitionView.Finished)
        {
            _playButtonView.StartNewScene();
        }
        else
        {
            foreach (LevelButton button in _buttons)
            {
                button.OnGUI();
                BoardType type = button.Type;
                if (_levelInfoArea.GetLevel(button.Type).AcquiredCharsPercentage == 100)
                {
                    GUI.DrawTexture(_miniBallPos[type], ResourcesLoader.PokeBallMini);
                }
            }
        }
    }
}
