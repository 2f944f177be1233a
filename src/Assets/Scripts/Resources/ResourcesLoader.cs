/*
 * Holds the game's textures, fonts, animations and audio clips in public static fields, loaded by
 * path from Unity's Resources folders. The static constructor first calls LoadNoText for assets
 * that look the same in every language. It then calls Reload with the user's language, which turns
 * that language into a folder prefix and passes it to LoadLanguage for the assets that carry text.
 * Calling Reload again later replaces only those text-bearing fields and dictionaries; everything
 * loaded by LoadNoText stays as it is. Resources.Load returns null when no asset matches a path,
 * so a wrong path leaves a field or dictionary value null rather than failing during loading.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ResourcesLoader
{
    /// <summary>
    /// Every ball has a Big texture, plus EmptyBallBig for an empty slot. Only Poke and Premier
    /// have Mini versions. All of these are loaded once in LoadNoText.
    /// </summary>
    public static Texture PokeBallBig;
    public static Texture GreatBallBig;
    public static Texture UltraBallBig;
    public static Texture MasterBallBig;
    public static Texture PremierBallBig;
    public static Texture CherishBallBig;
    public static Texture EmptyBallBig;

    public static Texture PokeBallMini;
    public static Texture PremierBallMini;

    /// <summary>
    /// All three fonts are language-neutral. FontHoboBig is loaded from its own asset path,
    /// separate from FontHobo.
    /// </summary>
    public static Font FontHobo;
    public static Font FontHoboBig;
    public static Font DigitalClockFont;

    /// <summary>
    /// ShuffleBackground and PokedexInfoBackground come from the language folder and change on
    /// Reload. The other textures in this group are loaded once in LoadNoText.
    /// </summary>
    public static Texture BallMeterBackground;
    public static Texture CharMeterBackground;
    public static Texture ShuffleBackground;
    public static Texture LevelInfoBackground;
    public static Texture PokedexInfoBackground;
    public static Texture TimerBar;

    /// <summary>
    /// Holds one texture for each BackgroundType that LoadNoText adds. A type with no Add call has
    /// no entry.
    /// </summary>
    public static IDictionary<BackgroundType, Texture> Background;

    /// <summary>
    /// The two NotAvailable textures are language-neutral. The LevelButton dictionaries below are
    /// rebuilt from the language folder on each LoadLanguage call.
    /// </summary>
    public static Texture2D NotAvailableLevel;
    public static Texture2D NotAvailableLevelHover;
    /// <summary>
    /// Keyed by every BoardType value. Because the dictionary is rebuilt as a whole, a language
    /// change swaps all the level button images at once.
    /// </summary>
    public static IDictionary<BoardType, Texture2D> LevelButton;
    public static IDictionary<BoardType, Texture2D> LevelButtonHover; 

    /// <summary>
    /// PauseLabel is loaded once in LoadNoText. The button textures that follow, including the Play
    /// pair, are language-specific, and each one has a matching hover texture.
    /// </summary>
    public static Texture PauseLabel;
    public static Texture2D HintButton;
    public static Texture2D HintButtonHover;
    public static Texture2D PauseButton;
    public static Texture2D PauseButtonHover;
    public static Texture2D RestartButton;
    public static Texture2D RestartButtonHover;
    public static Texture2D LeaveButton;
    public static Texture2D LeaveButtonHover;
    public static Texture2D ShuffleButton;
    public static Texture2D ShuffleButtonHover;

    public static Texture2D PlayButton;
    public static Texture2D PlayButtonHover;
 

    /// <summary>
    /// A single shared GUIAnimation instance, so every reader of this field gets the same object.
    /// </summary>
    public static GUIAnimation Explosion;
    public static Texture Transition;
    public static Texture Scroll;

    /// <summary>
    /// Both dictionaries get one entry for each PokeName value, filled by AnimationLoader in
    /// LoadNoText, so they always share the same keys.
    /// </summary>
    public static IDictionary<PokeName, GUIAnimation> PokemonFace;
    public static IDictionary<PokeName, GUIAnimation> PokemonShadowFace;


    public static Texture2D DexSelectButton;
    public static Texture2D DexSelectButtonCurrent;

    public static Texture2D TitleLogo;

    public static Texture2D PokedexButton;
    public static Texture2D LevelSelectButton;
    public static Texture2D TutorialButton;
    public static Texture2D OptionsButton;
    public static Texture2D CreditsButton;
    public static Texture2D RunAwayButton;

    public static Texture2D PokedexButtonHover;
    public static Texture2D LevelSelectButtonHover;
    public static Texture2D TutorialButtonHover;
    public static Texture2D OptionsButtonHover;
    public static Texture2D CreditsButtonHover;
    public static Texture2D RunAwayButtonHover;

    public static Texture2D BackButton;
    public static Texture2D BackButtonHover;

    public static Texture2D Return;
    public static Texture2D ReturnHover;
    public static Texture2D HighScore;
    public static Texture2D PostMatchBackground;

    public static Texture2D TutorialRule;
    public static Texture2D TutorialGame;
    public static Texture2D TutorialCapture;
    public static Texture2D TutorialTimer;
    public static Texture2D TutorialLevelSelect;
    public static Texture2D TutorialPokedex;
    public static Texture2D TutorialScore;

    public static Texture2D TutorialButtonRule;
    public static Texture2D TutorialButtonGame;
    public static Texture2D TutorialButtonCapture;
    public static Texture2D TutorialButtonTimer;
    public static Texture2D TutorialButtonLevelSelect;
    public static Texture2D TutorialButtonPokedex;
    public static Texture2D TutorialButtonScore;

    public static Texture2D TutorialButtonRuleHover;
    public static Texture2D TutorialButtonGameHover;
    public static Texture2D TutorialButtonCaptureHover;
    public static Texture2D TutorialButtonTimerHover;
    public static Texture2D TutorialButtonLevelSelectHover;
    public static Texture2D TutorialButtonPokedexHover;
    public static Texture2D TutorialButtonScoreHover;

    public static Texture2D Credits;
    public static Texture2D Ribbon;

    /// <summary>
    /// Loaded from fixed paths in LoadNoText, so both flags stay the same whichever language is
    /// active.
    /// </summary>
    public static Texture2D Brazil;
    public static Texture2D USA;


    /* Audio Files */
    public static IDictionary<AudioFile, AudioClip> BGMusic;
    /// <summary>
    /// BGMusic is keyed by AudioFile and SfxMusic by SfxFile. Both are built as new dictionaries on
    /// each LoadNoText call.
    /// </summary>
    public static IDictionary<SfxFile, AudioClip> SfxMusic;

    /// <summary>
    /// Runs once, before the first access to any field. The text-bearing fields therefore start out
    /// in whatever language User.Language holds at that moment.
    /// </summary>
    static ResourcesLoader()
    {
        LoadNoText();
        Reload(User.Language);
    }

    /// <summary>
    /// Language.English maps to "english/". Every other value falls through to "portuguese/". For
    /// example, Reload(Language.English) loads the hint button from "english/buttons/hint".
    /// </summary>
    public static void Reload(Language language)
    {
        string path;

        switch (language)
        {
            case Language.English: path = "english/"; break;

            default: path = "portuguese/"; break;
        }

        LoadLanguage(path);
    }

    /// <summary>
    /// Each call creates new dictionaries instead of adding to the old ones. Calling Dictionary.Add
    /// again with an existing key would throw ArgumentException.
    /// </summary>
    public static void LoadNoText()
    {
        FontHobo = Resources.Load<Font>("font/HoboStd");
        FontHoboBig = Resources.Load<Font>("font/HoboStdBig");
        DigitalClockFont = Resources.Load<Font>("font/DS-DIGI");

        // The flag images are named after the two language folders, but they are loaded here,
        // outside any language prefix.
        Brazil = Resources.Load<Texture2D>("other/portuguese");
        USA = Resources.Load<Texture2D>("other/english");

        // Ball Icons
        PokeBallBig = Resources.Load<Texture>("ball-icons/poke_big");
        GreatBallBig = Resources.Load<Texture>("ball-icons/great_big");
        UltraBallBig = Resources.Load<Texture>("ball-icons/ultra_big");
        MasterBallBig = Resources.Load<Texture>("ball-icons/master_big");
        PremierBallBig = Resources.Load<Texture>("ball-icons/premier_big");
        CherishBallBig = Resources.Load<Texture>("ball-icons/cherish_big");
        EmptyBallBig = Resources.Load<Texture>("ball-icons/empty_big");

        PokeBallMini = Resources.Load<Texture>("ball-icons/poke");
        PremierBallMini = Resources.Load<Texture>("ball-icons/premier");

        // Backgrounds
        Background = new Dictionary<BackgroundType, Texture>();
        Background.Add(BackgroundType.Steel, Resources.Load<Texture>("bg/alphabg01"));
        Background.Add(BackgroundType.Grass, Resources.Load<Texture>("bg/alphabg02"));
        Background.Add(BackgroundType.Water, Resources.Load<Texture>("bg/alphabg03"));
        Background.Add(BackgroundType.Ice, Resources.Load<Texture>("bg/alphabg04"));
        Background.Add(BackgroundType.Fairy, Resources.Load<Texture>("bg/alphabg05"));
        Background.Add(BackgroundType.Fire, Resources.Load<Texture>("bg/alphabg06"));
        Background.Add(BackgroundType.Poison, Resources.Load<Texture>("bg/alphabg07"));
        Background.Add(BackgroundType.Normal, Resources.Load<Texture>("bg/alphabg08"));
        Background.Add(BackgroundType.Flying, Resources.Load<Texture>("bg/alphabg09"));
        Background.Add(BackgroundType.TriColor, Resources.Load<Texture>("bg/alphabg10"));
        Background.Add(BackgroundType.Rock, Resources.Load<Texture>("bg/alphabg11"));
        Background.Add(BackgroundType.BugGrass, Resources.Load<Texture>("bg/alphabg12"));
        Background.Add(BackgroundType.Eevee, Resources.Load<Texture>("bg/alphabg13"));
        Background.Add(BackgroundType.Electric, Resources.Load<Texture>("bg/alphabg14"));
        Background.Add(BackgroundType.Wall, Resources.Load<Texture>("bg/alphabg15"));
        Background.Add(BackgroundType.Sand, Resources.Load<Texture>("bg/alphabg16"));
        Background.Add(BackgroundType.Psychic, Resources.Load<Texture>("bg/alphabg17"));
        Background.Add(BackgroundType.City, Resources.Load<Texture>("bg/alphabg18"));
        Background.Add(BackgroundType.Dojo, Resources.Load<Texture>("bg/alphabg19"));
        Background.Add(BackgroundType.Dragon, Resources.Load<Texture>("bg/alphabg20"));
        Background.Add(BackgroundType.Legend, Resources.Load<Texture>("bg/alphabg21"));
        Background.Add(BackgroundType.Select, Resources.Load<Texture>("bg/levelselect"));

        CharMeterBackground = Resources.Load<Texture>("buttons/charsbg");

        // Explosion
        Explosion = new GUIAnimation(
            ImageOrigin.Center,
            new string[]
            {
                 "explosion/01", "explosion/02", "explosion/03",
                 "explosion/04", "explosion/05", "explosion/06",
                 "explosion/07", "explosion/08", "explosion/09",
                 "explosion/10", "explosion/11",
            });
        // The frames play in the order listed, from "explosion/01" to "explosion/11", centred on
        // their origin. FPS is set to 12.
        Explosion.FPS = 12;

        // Level Buttons
        NotAvailableLevel = Resources.Load<Texture2D>("buttons/levels/NotAvailable");
        NotAvailableLevelHover = Resources.Load<Texture2D>("buttons/levels/NotAvailablehover");

        PokemonFace = new Dictionary<PokeName, GUIAnimation>();
        PokemonShadowFace = new Dictionary<PokeName, GUIAnimation>();
        // The loop covers all values that EnumUtil.GetValues returns, so adding a PokeName value
        // also adds entries for its face and shadow face.
        foreach (PokeName name in EnumUtil.GetValues<PokeName>())
        {
            PokemonFace.Add(name, AnimationLoader.Load(name));
            PokemonShadowFace.Add(name, AnimationLoader.LoadShadow(name));
        }

        Ribbon = Resources.Load<Texture2D>("other/ribbon");
        // The back button pair is language-neutral, unlike the other button textures, which come
        // from LoadLanguage.
        BackButton = Resources.Load<Texture2D>("other/back");
        BackButtonHover = Resources.Load<Texture2D>("other/backHover");

        DexSelectButton = Resources.Load<Texture2D>("other/dexselect");
        DexSelectButtonCurrent = Resources.Load<Texture2D>("other/dexselectcurrent");

        // other
        TitleLogo = Resources.Load<Texture2D>("other/gametitle");

        BallMeterBackground = Resources.Load<Texture>("other/frame01");
        LevelInfoBackground = Resources.Load<Texture>("other/levelselectinfo");
        PauseLabel = Resources.Load<Texture>("other/paused");
        // Loaded as a Texture2D but stored in a field typed Texture.
        Transition = Resources.Load<Texture2D>("transition/transition");
        Scroll = Resources.Load<Texture2D>("other/scroll");
        TimerBar = Resources.Load<Texture>("other/bar01");

        // Audio Clips
        /* Background */
        BGMusic = new Dictionary<AudioFile, AudioClip>();
        // Each AudioFile key is paired with the clip of the same lower-case name under "audio/".
        BGMusic.Add(AudioFile.Cave, Resources.Load<AudioClip>("audio/cave"));
        BGMusic.Add(AudioFile.Dojo, Resources.Load<AudioClip>("audio/dojo"));
        BGMusic.Add(AudioFile.Fairy, Resources.Load<AudioClip>("audio/fairy"));
        BGMusic.Add(AudioFile.Forest, Resources.Load<AudioClip>("audio/forest"));
        BGMusic.Add(AudioFile.Ghost, Resources.Load<AudioClip>("audio/ghost"));
        BGMusic.Add(AudioFile.Gts, Resources.Load<AudioClip>("audio/gts"));
        BGMusic.Add(AudioFile.Legend, Resources.Load<AudioClip>("audio/legend"));
        BGMusic.Add(AudioFile.Level, Resources.Load<AudioClip>("audio/level"));
        BGMusic.Add(AudioFile.Sky, Resources.Load<AudioClip>("audio/sky"));
        BGMusic.Add(AudioFile.Title, Resources.Load<AudioClip>("audio/title"));
        BGMusic.Add(AudioFile.Tutorial, Resources.Load<AudioClip>("audio/tutorial"));
        BGMusic.Add(AudioFile.Water, Resources.Load<AudioClip>("audio/water"));
        BGMusic.Add(AudioFile.Wyvern, Resources.Load<AudioClip>("audio/wyvern"));

        /* SFX */
        SfxMusic = new Dictionary<SfxFile, AudioClip>();
        SfxMusic.Add(SfxFile.BadMove, Resources.Load<AudioClip>("audio/sfx/sfx_badmove"));
        SfxMusic.Add(SfxFile.Bomb, Resources.Load<AudioClip>("audio/sfx/sfx_bomb"));
        SfxMusic.Add(SfxFile.Bright, Resources.Load<AudioClip>("audio/sfx/sfx_bright"));
        // ButtonClick is the one effect whose file name, "sfx_buttons", does not repeat its key.
        SfxMusic.Add(SfxFile.ButtonClick, Resources.Load<AudioClip>("audio/sfx/sfx_buttons"));
        SfxMusic.Add(SfxFile.Captured, Resources.Load<AudioClip>("audio/sfx/sfx_captured"));
        SfxMusic.Add(SfxFile.DexSelect, Resources.Load<AudioClip>("audio/sfx/sfx_dexselect"));
        SfxMusic.Add(SfxFile.EndGame, Resources.Load<AudioClip>("audio/sfx/sfx_endgame"));
        SfxMusic.Add(SfxFile.Move, Resources.Load<AudioClip>("audio/sfx/sfx_move"));
    }

    /// <summary>
    /// language is a folder prefix ending in a slash, as Reload builds it. Every path here is that
    /// prefix followed by a relative path, for example "portuguese/" + "other/nomoremoves". Without
    /// the trailing slash the two parts would run together.
    /// </summary>
    public static void LoadLanguage(string language)
    {
        ShuffleBackground = Resources.Load<Texture>(language + "other/nomoremoves");
        PokedexInfoBackground = Resources.Load<Texture>(language + "other/dexinfo");

        // Level Buttons
        LevelButton = new Dictionary<BoardType, Texture2D>();
        LevelButtonHover = new Dictionary<BoardType, Texture2D>();
        foreach (BoardType type in EnumUtil.GetValues<BoardType>())
        {
            // The enum value is turned into a string by its name. For BoardType.Starters in
            // English, this gives "english/buttons/levels/Starters", and the hover texture is
            // "english/buttons/levels/Startershover". The asset file names therefore have to match
            // the enum names exactly, case included.
            LevelButton.Add(type, Resources.Load<Texture2D>(language + "buttons/levels/" + type));
            LevelButtonHover.Add(type, Resources.Load<Texture2D>(language + "buttons/levels/" + type + "hover"));
        }
        // Board buttons, each with a normal and a hover texture.
        HintButton = Resources.Load<Texture2D>(language + "buttons/hint");
        HintButtonHover = Resources.Load<Texture2D>(language + "buttons/hinthover");
        PauseButton = Resources.Load<Texture2D>(language + "buttons/pause");
        PauseButtonHover = Resources.Load<Texture2D>(language + "buttons/pausehover");
        RestartButton = Resources.Load<Texture2D>(language + "buttons/restart");
        RestartButtonHover = Resources.Load<Texture2D>(language + "buttons/restarthover");
        LeaveButton = Resources.Load<Texture2D>(language + "buttons/leave");
        LeaveButtonHover = Resources.Load<Texture2D>(language + "buttons/leavehover");
        ShuffleButton = Resources.Load<Texture2D>(language + "buttons/shuffle");
        ShuffleButtonHover = Resources.Load<Texture2D>(language + "buttons/shufflehover");
        PlayButton = Resources.Load<Texture2D>(language + "buttons/play");
        PlayButtonHover = Resources.Load<Texture2D>(language + "buttons/playhover");

        // The title screen buttons. Their hover textures follow, in the same order.
        PokedexButton = Resources.Load<Texture2D>(language + "buttons/title/pokedex");
        LevelSelectButton = Resources.Load<Texture2D>(language + "buttons/title/levelselect");
        TutorialButton = Resources.Load<Texture2D>(language + "buttons/title/tutorial");
        OptionsButton = Resources.Load<Texture2D>(language + "buttons/title/options");
        CreditsButton = Resources.Load<Texture2D>(language + "buttons/title/credits");
        RunAwayButton = Resources.Load<Texture2D>(language + "buttons/title/runaway");

        PokedexButtonHover = Resources.Load<Texture2D>(language + "buttons/title/pokedexhover");
        LevelSelectButtonHover = Resources.Load<Texture2D>(language + "buttons/title/levelselecthover");
        TutorialButtonHover = Resources.Load<Texture2D>(language + "buttons/title/tutorialhover");
        OptionsButtonHover = Resources.Load<Texture2D>(language + "buttons/title/optionshover");
        CreditsButtonHover = Resources.Load<Texture2D>(language + "buttons/title/creditshover");
        RunAwayButtonHover = Resources.Load<Texture2D>(language + "buttons/title/runawayhover");

        // Textures for the post-match menu.
        Return = Resources.Load<Texture2D>(language + "menu/postmatch/return");
        ReturnHover = Resources.Load<Texture2D>(language + "menu/postmatch/returnhover");
        HighScore = Resources.Load<Texture2D>(language + "menu/postmatch/highscore");
        PostMatchBackground = Resources.Load<Texture2D>(language + "menu/postmatch/background");

        // There are seven tutorial topics. Each has a page, a button and a hover button, loaded
        // from "tutorial/pages" and "tutorial/buttons" under the language folder.
        TutorialRule = Resources.Load<Texture2D>(language + "tutorial/pages/rule");
        TutorialGame = Resources.Load<Texture2D>(language + "tutorial/pages/game");
        TutorialCapture = Resources.Load<Texture2D>(language + "tutorial/pages/capture");
        TutorialTimer = Resources.Load<Texture2D>(language + "tutorial/pages/timer");
        TutorialLevelSelect = Resources.Load<Texture2D>(language + "tutorial/pages/levelselect");
        TutorialPokedex = Resources.Load<Texture2D>(language + "tutorial/pages/pokedex");
        TutorialScore = Resources.Load<Texture2D>(language + "tutorial/pages/score");

        TutorialButtonRule = Resources.Load<Texture2D>(language + "tutorial/buttons/rule");
        TutorialButtonGame = Resources.Load<Texture2D>(language + "tutorial/buttons/game");
        TutorialButtonCapture = Resources.Load<Texture2D>(language + "tutorial/buttons/capture");
        TutorialButtonTimer = Resources.Load<Texture2D>(language + "tutorial/buttons/timer");
        TutorialButtonLevelSelect = Resources.Load<Texture2D>(language + "tutorial/buttons/levelselect");
        TutorialButtonPokedex = Resources.Load<Texture2D>(language + "tutorial/buttons/pokedex");
        TutorialButtonScore = Resources.Load<Texture2D>(language + "tutorial/buttons/score");

        TutorialButtonRuleHover = Resources.Load<Texture2D>(language + "tutorial/buttons/rulehover");
        TutorialButtonGameHover = Resources.Load<Texture2D>(language + "tutorial/buttons/gamehover");
        TutorialButtonCaptureHover = Resources.Load<Texture2D>(language + "tutorial/buttons/capturehover");
        TutorialButtonTimerHover = Resources.Load<Texture2D>(language + "tutorial/buttons/timerhover");
        TutorialButtonLevelSelectHover = Resources.Load<Texture2D>(language + "tutorial/buttons/levelselecthover");
        TutorialButtonPokedexHover = Resources.Load<Texture2D>(language + "tutorial/buttons/pokedexhover");
        TutorialButtonScoreHover = Resources.Load<Texture2D>(language + "tutorial/buttons/scorehover");

        // The credits image is language-specific, so it is also replaced on Reload.
        Credits = Resources.Load<Texture2D>(language + "other/credits");
    }
}
