/*
 * A 235x86 level-selection button for one board type. It shows the not-available textures until
 * TurnAvailable swaps in that type's own pair. A click changes the shared background to this level
 * if LevelInfo reports it available, or resets it to default if not. In both cases it then updates
 * the info panel for this type.
 */
using UnityEngine;

public class LevelButton : Button
{
    private readonly LevelInfo _levelInfoView;
    private BoardType _levelType;
    private Background _bg;

    public LevelButton(LevelInfo infoArea, BoardType type, Background bg, Vector2 pos)
    {
        _pos = new Rect(pos.x, pos.y, 235, 86);
        _levelInfoView = infoArea;
        _bg = bg;
        _levelType = type;
        NormalTex = ResourcesLoader.NotAvailableLevel;
        HoverTex = ResourcesLoader.NotAvailableLevelHover;
    }

    ~LevelButton()
    {
        _bg = null;
    }

    public BoardType Type
    {
        get
        {
            return _levelType;
        }
    }

    public void TurnAvailable()
    {
        NormalTex = ResourcesLoader.LevelButton[_levelType];
        HoverTex = ResourcesLoader.LevelButtonHover[_levelType];
    }

    #region implemented abstract members of Button

    public override void DoForwardActions() {  /* empty */ }

    public override void OnClick()
    {
        if (_levelInfoView.GetLevel(_levelType).Available)
        {
            _bg.Change(_levelType);
        }
        else
        {
            _bg.MakeDefaultBG();
        }
        _levelInfoView.Update(_levelType);
    }

    public override bool ExtraClickConditions() { return true; }

    #endregion
}
