/*
 * Keeps the single list of GUI objects that make up the current screen, and draws them on each
 * call to OnGUI. StartScene picks the background music and calls one builder for the chosen scene
 * type. Each builder clears the list and refills it with newly built views, so nothing from the
 * previous screen is kept. OnGUI walks the list in insertion order, so the order of the Add calls
 * in a builder is the order in which its objects are drawn. The static constructor creates the
 * empty list and then opens the title screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Responsável por controlar todas as telas do jogo e seu processamento.
/// </summary>
public static partial class SceneManager
{

    /// <summary>
    /// Shared by OnGUI and every builder. It is only cleared and refilled, never replaced, so the
    /// same List instance lasts as long as the class.
    /// </summary>
    private static IList<GUIObject> _currentGUIObjects;

    /// <summary>
    /// The list has to exist before StartScene runs, because StartTitle clears it and adds to it.
    /// As a result, the first use of SceneManager already shows the title screen and starts its
    /// music.
    /// </summary>
    static SceneManager()
    {
        _currentGUIObjects = new List<GUIObject>();
        StartScene(SceneType.TitleScreen);
    }

    public static void OnGUI()
    {
        // If an object's OnGUI leads to StartScene, the list is cleared and refilled while this
        // foreach is still enumerating it. List<T> then throws InvalidOperationException on its
        // next step. The catch ends that pass, so objects after the one that switched scenes are
        // skipped for this call, and the next call draws the new scene.
        try
        {
            foreach (GUIObject guiObj in _currentGUIObjects)
            {
                guiObj.OnGUI();
            }
        }
        catch (InvalidOperationException) { } // Not a problem.
    }

    /// <summary>
    /// boardType matters only for Board and LevelSelect, where it is passed on to the builder; the
    /// other scenes ignore it.
    /// </summary>
    public static void StartScene(SceneType scene, BoardType boardType = BoardType.Starters)
    {
        switch (scene)
        {
            case SceneType.TitleScreen:
                StartTitle();
                Audio.PlayBackground(AudioFile.Title);
                break;

            case SceneType.Board:
                // The board's music is chosen by Audio from the board type instead of from a fixed
                // AudioFile.
                Audio.SelectAudioByBoard(boardType);
                StartBoardObjects(boardType);
                break;

            case SceneType.Pokedex:
                Audio.PlayBackground(AudioFile.Tutorial);
                StartDex();
                break;

            case SceneType.LevelSelect:
                Audio.PlayBackground(AudioFile.Level);
                StartLevelSelect(boardType);
                break;

            case SceneType.Tutorial:
                Audio.PlayBackground(AudioFile.Tutorial);
                StartTutorial();
                break;

            case SceneType.Options:
                Audio.PlayBackground(AudioFile.Tutorial);
                StartOptions();
                break;

            case SceneType.Credits:
                Audio.PlayBackground(AudioFile.Tutorial);
                StartCredits();
                break;

            // Quitting does not touch the list. Inside the Unity editor Application.Quit is
            // ignored, so the current screen stays up.
            case SceneType.RunAway:
                Application.Quit();
                break;

            default:
                // An unhandled scene value leaves the current list as it was. The scene's name is
                // passed as the exception's parameter name.
                throw new ArgumentOutOfRangeException(scene.ToString());
        }
    }

    private static void StartTutorial()
    {
        _currentGUIObjects.Clear();
        Background bg = new Background(BackgroundType.Tutorial);
        TutorialScreen tutorial = new TutorialScreen();

        _currentGUIObjects.Add(bg);
        _currentGUIObjects.Add(tutorial);
    }

    private static void StartCredits()
    {
        _currentGUIObjects.Clear();
        CreditsView credits = new CreditsView();

        _currentGUIObjects.Add(credits);
    }

    private static void StartBoardObjects(BoardType type)
    {
        _currentGUIObjects.Clear();


        // One theme, built from the board type and the user's Pokedex, supplies the characters,
        // the background and the char meter, so every part of the board uses the same set.
        BoardTheme theme = new BoardTheme(type, User.Pokedex);
        Board board = new Board(theme.Chars);
        Background background = new Background(theme.Background);
        BallMeterView ballMeterView = new BallMeterView();
        CharMeterView charMeterView = new CharMeterView(theme);
        ShuffleMenu shuffleMenu = new ShuffleMenu();
        PauseMenu pauseMenu = new PauseMenu();
        TransitionView transition = new TransitionView(TransitionState.Closed);

        BoardView boardView = new BoardView(
            board,
            ballMeterView,
            charMeterView,
            pauseMenu,
            shuffleMenu,
            theme,
            transition);

        // These three views take the board view as an argument, so they have to be built after it.
        HintButtonView hintButtonView = new HintButtonView(boardView);
        PauseButtonView pauseButtonView = new PauseButtonView(boardView);
        TimerBarView timerBarView = new TimerBarView(boardView);

        /*------------------------------*/
        /*- Objetos que se comunicam  -*/
        /*----------------------------*/
        pauseMenu.HintButton = hintButtonView;

        /*-----------------------*/
        /*- Adicionar à lista  -*/
        /*---------------------*/

        _currentGUIObjects.Add(background);
        _currentGUIObjects.Add(ballMeterView);
        _currentGUIObjects.Add(charMeterView);
        _currentGUIObjects.Add(boardView);
        _currentGUIObjects.Add(hintButtonView);
        _currentGUIObjects.Add(pauseButtonView);
        _currentGUIObjects.Add(timerBarView);
        // The menus and the transition are added last. They are therefore drawn after the board
        // and its buttons, which in Unity's immediate-mode GUI puts them on top.
        _currentGUIObjects.Add(pauseMenu);
        _currentGUIObjects.Add(shuffleMenu);
        _currentGUIObjects.Add(transition);
    }

    private static void StartLevelSelect(BoardType lastLevel)
    {
        if (_currentGUIObjects.Count > 0)
        {
            _currentGUIObjects.Clear();
        }

        /*----------------*/
        /*- Components  -*/
        /*--------------*/
        Background bg = new Background(BoardTheme.GetSelectBackground(lastLevel));
        LevelManager lm = new LevelManager(User.Pokedex, User.ScoreInfo, User.Language);
        LevelInfo levelInfo = new LevelInfo(lm, lastLevel);
        TransitionView transition = new TransitionView(TransitionState.Opened);
        LevelMenuGrid lmg = new LevelMenuGrid(levelInfo, transition, levelInfo.PlayButton, bg);


        /*------------------*/
        /*- Initialization-*/
        /*----------------*/
        SceneSelectionButton BackButton = new SceneSelectionButton(SceneType.TitleScreen);
        BackButton.NormalTex = ResourcesLoader.BackButton;
        BackButton.HoverTex = ResourcesLoader.BackButtonHover;
        // The back button is a 32 by 32 square, 5 pixels in from the bottom-right corner. On an
        // 800 by 600 screen, x = 800 - 32 - 5 = 763 and y = 600 - 32 - 5 = 563. Screen size is
        // read only here, so a later resize does not move the button.
        BackButton.Position = new Rect(
            Screen.width - 32 - 5,
            Screen.height - 32 - 5,
            32,
            32);


        /*---------------*/
        /*- Add to List-*/
        /*-------------*/
        _currentGUIObjects.Add(bg);
        _currentGUIObjects.Add(levelInfo);
        _currentGUIObjects.Add(lmg);
        _currentGUIObjects.Add(BackButton);
        _currentGUIObjects.Add(transition);

    }

    private static void StartDex()
    {
        if (_currentGUIObjects.Count > 0)
        {
            _currentGUIObjects.Clear();
        }

        /*----------------*/
        /*- Create      -*/
        /*--------------*/
        Background background = new Background(BackgroundType.Normal);
        CharInfo charinfo = new CharInfo();
        ScrollBar scroll = new ScrollBar(charinfo);
        // The grid takes both the shared CharInfo and the scroll bar, which holds the same
        // CharInfo, so both have to exist before the grid.
        FacesGrid facesGrid = new FacesGrid(charinfo, scroll);

        /*---------------*/
        /*- Add to List-*/
        /*-------------*/
        _currentGUIObjects.Add(background);
        _currentGUIObjects.Add(facesGrid);
        _currentGUIObjects.Add(charinfo);
        _currentGUIObjects.Add(scroll);
    }

    // As opções do jogo (as bandeiras de idioma) ficam na tela de título.
    private static void StartOptions()
    {
        StartTitle();
    }

    private static void StartTitle()
    {
        if (_currentGUIObjects.Count > 0)
        {
            _currentGUIObjects.Clear();
        }

        /*----------------*/
        /*- Create      -*/
        /*--------------*/
        Background background = new Background(BackgroundType.Faces);
        TitleScreen title = new TitleScreen();

        /*---------------*/
        /*- Add to List-*/
        /*-------------*/
        _currentGUIObjects.Add(background);
        _currentGUIObjects.Add(title);
    }

}
