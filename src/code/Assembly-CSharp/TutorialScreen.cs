/*
 * A tutorial viewer: a left-hand column of page buttons, one for each TutorialPage value, next to
 * the image of the selected page, plus a back button to the title screen. Clicking a page button
 * sets TutorialScreen.Page, and its setter swaps in the matching texture through SelectPage. Each
 * button picks its own textures from its page when it is constructed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialPageButton : Button
{
    private readonly TutorialPage _pageName;
    private readonly TutorialScreen  _screen;

    public TutorialPageButton(TutorialPage page, TutorialScreen tutorialScreen)
    {
        _pageName = page;
        _screen  = tutorialScreen;
        // Throws for any TutorialPage value without a case, which makes the TutorialScreen
        // constructor fail because it builds a button for every enum value.
        SelectTextures();
    }

    public override void DoForwardActions()
    {
    }

    public override void OnClick()
    {
        // Goes through the Page setter so the displayed texture changes too.
        _screen.Page = _pageName;
    }

    public override bool ExtraClickConditions()
    {
        return true;
    }

    public Rect Position {
        get { return _pos; }
        set { _pos = value; }
    }

    private void SelectTextures()
    {
        switch (_pageName)
        {
            case TutorialPage.Rule:
                NormalTex = ResourcesLoader.TutorialButtonRule;
                HoverTex  = ResourcesLoader.TutorialButtonRuleHover;
                break;
            case TutorialPage.Game:
                NormalTex = ResourcesLoader.TutorialButtonGame;
                HoverTex  = ResourcesLoader.TutorialButtonGameHover;
                break;
            case TutorialPage.Capture:
                NormalTex = ResourcesLoader.TutorialButtonCapture;
                HoverTex  = ResourcesLoader.TutorialButtonCaptureHover;
                break;
            case TutorialPage.Timer:
                NormalTex = ResourcesLoader.TutorialButtonTimer;
                HoverTex  = ResourcesLoader.TutorialButtonTimerHover;
                break;
            case TutorialPage.LevelSelect:
                NormalTex = ResourcesLoader.TutorialButtonLevelSelect;
                HoverTex  = ResourcesLoader.TutorialButtonLevelSelectHover;
                break;
            case TutorialPage.Pokedex:
                NormalTex = ResourcesLoader.TutorialButtonPokedex;
                HoverTex  = ResourcesLoader.TutorialButtonPokedexHover;
                break;
            case TutorialPage.Score:
                NormalTex = ResourcesLoader.TutorialButtonScore;
                HoverTex  = ResourcesLoader.TutorialButtonScoreHover;
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }
}

public class TutorialScreen : GUIObject
{
    private IList<TutorialPageButton>   _buttons;
    private readonly Rect                  _pagePos;
    private SceneSelectionButton           _back;
    private Texture                        _currentPage;
    private TutorialPage                   _pageName;
    public TutorialScreen()
    {
        // Sets the starting state directly, without the Page setter; the texture matches what
        // SelectPage returns for Rule.
        _pageName = TutorialPage.Rule;
        _currentPage    = ResourcesLoader.TutorialRule;
        // No board is given, so SceneSelectionButton starts the title screen with
        // BoardType.Starters; the 32 px button sits 5 px in from the bottom-right corner.
        _back       =
            new SceneSelectionButton(SceneType.TitleScreen) {
            Position   = new Rect(Screen.width - 32 - 5, Screen.height - 32 - 5, 32, 32),
            NormalTex  = ResourcesLoader.BackButton,
            HoverTex   = ResourcesLoader.BackButtonHover
        };
        // Buttons are 280×102 and stacked downward from y = 3.
        var pos          = new Rect(0, 3, 280f, 102f);
        var count        = 0;
        _buttons  = new List<TutorialPageButton>();
        foreach (var page in EnumUtil.GetValues<TutorialPage>())
        {
            var button   = new TutorialPageButton(page, this);
            // count++ is a post-increment, so the first button is at y = 3, the second at 105, the
            // third at 207, and so on in enum order.
            button.Position     = new Rect(pos.x, pos.y + (count++)*pos.height, pos.width, pos.height);
            _buttons.Add(button);
        }
        // The page image fills the 1000×720 area to the right of the 280 px button column.
        _pagePos    = new Rect(280, 0, 1000, 720);
    }

    ~TutorialScreen()
    {
        _buttons.Clear();
        _back           = null;
        _currentPage    = null;
    }

    public TutorialPage Page {
        get { return _pageName; }
        set {
            _pageName    = value;
            // Keeps the displayed texture in step with the page name.
            _currentPage = SelectPage();
        }
    }
    public void OnGUI()
    {
        foreach (var button in _buttons)
            button.OnGUI();
        GUI.DrawTexture(_pagePos, _currentPage);
        _back.OnGUI();
    }
    
    /// <summary>
    /// Maps the current page to its image and throws for any value without a case.
    /// </summary>
    private Texture SelectPage()
    {
        switch (_pageName)
        {
            
            case TutorialPage.Rule:
                return ResourcesLoader.TutorialRule;
            case TutorialPage.Game:
                return ResourcesLoader.TutorialGame;
            case TutorialPage.Capture:
                return ResourcesLoader.TutorialCapture;
            case TutorialPage.Timer:
                return ResourcesLoader.TutorialTimer;
            case TutorialPage.LevelSelect:
                return ResourcesLoader.TutorialLevelSelect;
            case TutorialPage.Pokedex:
                return ResourcesLoader.TutorialPokedex;
            case TutorialPage.Score:
                return ResourcesLoader.TutorialScore;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }
}
