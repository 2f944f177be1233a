/*
 * A 1000×120 banner centred at the top of the screen that describes the selected level. An
 * unlocked level shows its name, captured percentage, high score, two ball icons and a play
 * button. A locked level shows "???" and its unlock hint. Text is in English or Portuguese
 * depending on User.Language. Update switches the described level, and OnGUI redraws it.
 */
using UnityEngine;

public class LevelInfo : GUIObject
{
    private const int BoxWidth = 1000;
    private const int BoxHeight = 120;

    private readonly Rect _boxPos;
    private readonly Texture _box;
    private readonly PlayButton _playButton;
    private readonly Rect _pokePos;
    private readonly Rect _premierPos;
    private readonly Rect _titlePos;
    private readonly Rect _descrPos;
    private readonly Rect _scorePos;
    private readonly LevelManager _levelManager;
    private Level currentLevel;
    private GUIStyle _style;
    private GUIStyle _styleBig;

    public LevelInfo(LevelManager levelManager, BoardType lastLevel)
    {
        _levelManager = levelManager;
        currentLevel = levelManager.Get(lastLevel);
        _style = new GUIStyle();
        _style.font = ResourcesLoader.FontHobo;
        _styleBig = new GUIStyle();
        _styleBig.font = ResourcesLoader.FontHoboBig;
        // The box is centred horizontally: on a 1280 px screen it starts at x = 140. Every other
        // rectangle is placed relative to the box.
        _boxPos = new Rect(Screen.width / 2 - BoxWidth / 2, 20, BoxWidth, BoxHeight);
        _pokePos = new Rect(_boxPos.x + 890, _boxPos.y + 70, 32, 32);
        _premierPos = new Rect(_boxPos.x + 930, _boxPos.y + 70, 32, 32);
        _titlePos = new Rect(_boxPos.x + 15, _boxPos.y + 10, 100, 100);
        _descrPos = new Rect(_boxPos.x + 35, _boxPos.y + 80, 200, 100);
        _scorePos = new Rect(_boxPos.x + 780, _boxPos.y + 30, 200, 100);
        // The play button is centred on the screen's middle, 80 px from the top.
        _playButton = new PlayButton(levelManager, new Vector2(Screen.width / 2, _boxPos.y + 60));
        _box = ResourcesLoader.LevelInfoBackground;
    }

    ~LevelInfo()
    {
        _style = null;
        _styleBig = null;
    }

    public PlayButton PlayButton
    {
        get
        {
            return _playButton;
        }
    }

    public Level GetLevel(BoardType type)
    {
        return _levelManager.Get(type);
    }

    public void Update(BoardType levelType)
    {
        currentLevel = _levelManager.Get(levelType);
    }

    public void OnGUI()
    {
        GUI.DrawTexture(_boxPos, _box);
        string title, description, score;
        if (currentLevel.Available)
        {
            title = currentLevel.Name;
            if (User.Language == Language.English)
            {
                description = "Captured Pokémon: " + currentLevel.AcquiredCharsPercentage + "%";
                score = "High Score: " + currentLevel.HighScore;
            }
            else
            {
                description = "Pokémons Capturados: " + currentLevel.AcquiredCharsPercentage + "%";
                score = "Maior Placar: " + currentLevel.HighScore;
            }
            // Both icons start empty, and each is replaced only if the level holds that ball.
            Texture pokeTex = ResourcesLoader.EmptyBallBig;
            Texture premierTex = ResourcesLoader.EmptyBallBig;
            if (currentLevel.HasPoke)
            {
                pokeTex = ResourcesLoader.PokeBallBig;
            }
            if (currentLevel.HasPremier)
            {
                premierTex = ResourcesLoader.PremierBallBig;
            }
            GUI.DrawTexture(_pokePos, pokeTex);
            GUI.DrawTexture(_premierPos, premierTex);
            // The button is retargeted on each call before drawing, so pressing it launches the
            // level shown now.
            _playButton.ChangeType(currentLevel.Type);
            _playButton.OnGUI();
        }
        else
        {
            // The play button is not drawn for a locked level, so it cannot be started from here.
            title = "???";
            if (User.Language == Language.English)
            {
                description = "How to Access: ";
            }
            else
            {
                description = "Como acessar: ";
            }
            description += currentLevel.HowToAcquire;
            // The score label is still drawn, but it is empty.
            score = string.Empty;
        }

        GUI.Label(_titlePos, title, _styleBig);
        GUI.Label(_descrPos, description, _style);
        GUI.Label(_scorePos, score, _style);
    }
}
