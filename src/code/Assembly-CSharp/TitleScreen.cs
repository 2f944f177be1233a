/*
 * Draws the title screen: a logo, five scene buttons, an optional ribbon, two language buttons and
 * a version label. The scene buttons are created in ReloadResources. The constructor calls it
 * first, and LanguageButton calls it again after changing User.Language, so the button textures
 * are read again from ResourcesLoader.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleScreen : GUIObject
{
    
    private const float  TitleWidth      = 686f;
    private const float  TitleHeight     = 271f;
    private const float  ButtonWidth     = 284f;
    private const float  ButtonHeight    = 88;
    private IList<SceneSelectionButton> _sceneButtons;
    private readonly LanguageButton     _portugueseButton;
    private readonly LanguageButton     _englishButton;
    private readonly Rect               _titlePos;
    private readonly bool               _hasRibbon;
    private readonly Rect               _ribbonPos;
    private readonly GUIStyle           _styleVersion;

    public TitleScreen()
    {
        // Runs first so that _sceneButtons exists before OnGUI can use it.
        ReloadResources();
        // 343 is half of TitleWidth, so the logo is centred horizontally.
        _titlePos  = new Rect(Screen.width / 2 - 343f, 30f, TitleWidth, TitleHeight);
        // Read once, so the ribbon will not appear until a new TitleScreen is created.
        _hasRibbon = User.HasEverything;
        _ribbonPos = new Rect(Screen.width / 2 - 32f, Screen.height / 2 - 100, 64,64);
        // Language flags are 33×20 and sit in the bottom-left corner, with English directly to the
        // right of Portuguese.
        var langPos          = new Rect(0f, Screen.height - 20, 33, 20);
        _portugueseButton  = new LanguageButton(Language.Portuguese, this);
        _portugueseButton.Position  = langPos;
        _portugueseButton.HoverTex  = _portugueseButton.NormalTex = ResourcesLoader.Brazil;
        _englishButton     = new LanguageButton(Language.English, this);
        _englishButton.Position     = new Rect(langPos.x + langPos.width, langPos.y, langPos.width, langPos.height);
        _englishButton.HoverTex     = _englishButton.NormalTex     = ResourcesLoader.USA;
        _styleVersion = new GUIStyle();
        _styleVersion.normal.textColor = Color.black;
    }

    ~TitleScreen()
    {
        _sceneButtons.Clear();
    }

    public void ReloadResources()
    {
        // The list is null on the first call, which comes from the constructor.
        _sceneButtons?.Clear();
        _sceneButtons = new List<SceneSelectionButton>();
        var pokedexButton = new SceneSelectionButton(SceneType.Pokedex, null);
        pokedexButton.Position  = new Rect(342f, 340f, ButtonWidth, ButtonHeight);
        pokedexButton.NormalTex = ResourcesLoader.PokedexButton;
        pokedexButton.HoverTex  = ResourcesLoader.PokedexButtonHover;
        var selectButton  = new SceneSelectionButton(SceneType.LevelSelect, BoardType.Starters);
        selectButton.Position   = new Rect(656f, 340f, ButtonWidth, ButtonHeight);
        selectButton.NormalTex  = ResourcesLoader.LevelSelectButton;
        selectButton.HoverTex   = ResourcesLoader.LevelSelectButtonHover;
        var tutorial      = new SceneSelectionButton(SceneType.Tutorial, null);
        tutorial.Position       = new Rect(342f, 458f, ButtonWidth, ButtonHeight);
        tutorial.NormalTex      = ResourcesLoader.TutorialButton;
        tutorial.HoverTex       = ResourcesLoader.TutorialButtonHover;
        var credits       = new SceneSelectionButton(SceneType.Credits, null);
        credits.Position        = new Rect(656f, 458f, ButtonWidth, ButtonHeight);
        credits.NormalTex       = ResourcesLoader.CreditsButton;
        credits.HoverTex        = ResourcesLoader.CreditsButtonHover;
        var runAway       = new SceneSelectionButton(SceneType.RunAway, null);
        // 142 is half of ButtonWidth, so Run Away is centred horizontally below the 2×2 block of
        // buttons.
        runAway.Position        = new Rect(Screen.width/2 - 142f, 576f, ButtonWidth, ButtonHeight);
        runAway.NormalTex       = ResourcesLoader.RunAwayButton;
        runAway.HoverTex        = ResourcesLoader.RunAwayButtonHover;
        // This list order is the order in which OnGUI draws the buttons.
        _sceneButtons.Add(selectButton);
        _sceneButtons.Add(pokedexButton);
        _sceneButtons.Add(tutorial);
        _sceneButtons.Add(credits);
        _sceneButtons.Add(runAway);
    }
    
    public void OnGUI()
    {
        GUI.DrawTexture(_titlePos, ResourcesLoader.TitleLogo);
        foreach (var button in _sceneButtons)
            button.OnGUI();
        if (_hasRibbon)
            GUI.DrawTexture(_ribbonPos, ResourcesLoader.Ribbon);
        const int height = 20;
        const int width  = 70;
        _portugueseButton.OnGUI();
        _englishButton.OnGUI();
        // The 70×20 label is anchored to the bottom-right corner.
        GUI.Label(new Rect(Screen.width-width, Screen.height-height, width, height), "Version 1.2", _styleVersion);
    }
}
