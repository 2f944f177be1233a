/*
 * Drives the whole game through GamePlayer as a player would and checks the draw strings each
 * frame records. Init runs before each test: it deletes the save file and calls Start, so every
 * test begins on the title screen at 1280x720 with default progress in Portuguese. Clicks are
 * given in GUI coordinates and hit a button when they fall inside the rectangle it records, so the
 * click points below match rectangles asserted elsewhere. StartSeededBoard fixes the board so that
 * swaps at known cells make a match. NoMovesBoardView builds a board view outside Boot, and the
 * tests then run its frames by passing the views to Frame, Click and Wait.
 */
#region
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NUnit.Framework;
using UnityEngine;

#endregion

namespace Test {

    /// <summary>
    /// One test a job of the game, played from Boot as the Unity player does.
    /// </summary>
    public class GameTest {
        [Test]
        public void StartShowsTitleOrWarnsOfScreenSize() {
            // Init has already started the game at the default size, so the first frame shows the
            // title screen with its five Portuguese buttons and the title music.
            var title = GamePlayer.Frame();
            Assert.Contains("texture other/gametitle (297,30,686,271)", title);
            Assert.Contains("button portuguese/buttons/title/levelselect (656,340,284,88)", title);
            Assert.Contains("button portuguese/buttons/title/pokedex (342,340,284,88)", title);
            Assert.Contains("button portuguese/buttons/title/tutorial (342,458,284,88)", title);
            Assert.Contains("button portuguese/buttons/title/credits (656,458,284,88)", title);
            Assert.Contains("button portuguese/buttons/title/runaway (498,576,284,88)", title);
            Assert.Contains("label \"Version 1.2\" (1210,700,70,20)", title);
            Assert.AreEqual("audio/title", Audio.BGPlayer.clip.name);

            // At any size but 1280x720, Start does not show the title screen, and Boot draws one
            // texture filling the 800x600 screen. Holding Q for one frame must then set
            // Application.isQuitting.
            GamePlayer.Start(800, 600);
            CollectionAssert.AreEqual(new[] {"texture other/waba (0,0,800,600)"}, GamePlayer.Frame());
            Assert.IsFalse(Application.isQuitting);
            GamePlayer.Key(KeyCode.Q);
            Assert.IsTrue(Application.isQuitting);
        }

        [Test]
        public void TitleShowsRibbonWhenEverythingIsCaptured() {
            // Every species but Pokeball is broken 999 times, and each board type gets a match at
            // the goal score with 64 premier balls. The title already on screen still draws no
            // ribbon; only a newly started title screen does.
            Pokedex.IterateSpecies(name => {
                if (name != PokeName.Pokeball) {
                    User.Pokedex.Get(name).AddBrokenQuantity(999);
                }
            });
            BoardTheme.IterateTypes(type => User.ScoreInfo.UpdateWithNewMatch(type, ScoreInfo.GoalScore, 64));
            Assert.AreEqual(0, GamePlayer.Screen("other/ribbon").Count);

            SceneManager.StartScene(SceneType.TitleScreen);
            Assert.AreEqual(1, GamePlayer.Screen("texture other/ribbon (608,260,64,64)").Count);
        }

        [Test]
        public void LanguageFlagsSwitchTexturesAndAreSaved() {
            // (15, 710) is the Portuguese flag, which is already in use, so no save file is
            // written. (50, 710) switches to English, and Start, which reloads User from the save,
            // must keep English.
            GamePlayer.Click(15, 710);
            Assert.IsFalse(File.Exists(GamePlayer.SaveFile));

            GamePlayer.Click(50, 710);
            var buttons = GamePlayer.Screen("buttons/title/");
            Assert.AreEqual(5, buttons.Count(draw => draw.StartsWith("button english/")));

            GamePlayer.Start();
            Assert.AreEqual(Language.English, User.Language);
            Assert.AreEqual(5, GamePlayer.Screen("button english/buttons/title/").Count);

            GamePlayer.Click(15, 710);
            Assert.AreEqual(5, GamePlayer.Screen("button portuguese/buttons/title/").Count);
            GamePlayer.Start();
            Assert.AreEqual(Language.Portuguese, User.Language);
        }

        [Test]
        public void LevelSelectShowsLevelsAndGoesBack() {
            // (700, 380) lies inside the level select button (656, 340, 284, 88). Starters, the
            // first level, is open with 0% captured and a high score of 0.
            GamePlayer.Click(700, 380);
            var select = GamePlayer.Frame();
            Assert.Contains("label \"Iniciais\" (155,30,100,100)", select);
            Assert.Contains("label \"Pokémons Capturados: 0%\" (175,100,200,100)", select);
            Assert.Contains("label \"Maior Placar: 0\" (920,50,200,100)", select);
            Assert.Contains("button portuguese/buttons/play (551,46,178,68)", select);
            Assert.Contains("button portuguese/buttons/levels/Starters (10,155,235,86)", select);
            Assert.Contains("button buttons/levels/NotAvailable (266,155,235,86)", select);

            // (380, 200) falls in the second level button (266, 155, 235, 86), which is still
            // locked: its name shows as ???, the way to open it is shown and no play button is
            // drawn. (1250, 690) goes back to the title.
            GamePlayer.Click(380, 200);
            var forest = GamePlayer.Frame();
            Assert.Contains("label \"???\" (155,30,100,100)", forest);
            Assert.Contains("label \"Como acessar: Capture 2 famílias completas de iniciais de grama.\" (175,100,200,100)", forest);
            Assert.IsFalse(forest.Any(draw => draw.Contains("buttons/play")));

            GamePlayer.Click(1250, 690);
            Assert.AreEqual(1, GamePlayer.Screen("texture other/gametitle").Count);
        }

        [Test]
        public void PlayClosesTransitionAndStartsBoard() {
            // (640, 80) presses play (551, 46, 178, 68). After half a second two transition
            // textures are drawn, and the first must have left (-650, 0).
            GamePlayer.Click(700, 380);
            GamePlayer.Click(640, 80);
            GamePlayer.Wait(0.5f);
            var closing = GamePlayer.Screen("transition/transition");
            Assert.AreEqual(2, closing.Count);
            Assert.AreNotEqual("texture transition/transition (-650,0,640,720)", closing[0]);

            // A pause click at (770, 670) during the countdown opens no pause menu. Six more
            // seconds bring the board.
            GamePlayer.Wait(1);
            Assert.AreEqual("audio/fairy", Audio.BGPlayer.clip.name);
            GamePlayer.Click(770, 670);
            Assert.AreEqual(0, GamePlayer.Screen("other/paused").Count);
            GamePlayer.Wait(6);
            var board = GamePlayer.Frame();
            Assert.Contains("button portuguese/buttons/hint (425,640,171,63)", board);
            // Pieces are the face textures drawn at 58x58. Each must be a Starters species or one
            // of eight extra species, and names are matched between slashes so that /Mew/ cannot
            // match a longer name that starts with Mew.
            var pieces = board.Where(draw => draw.StartsWith("texture face/") && draw.EndsWith(",58,58)")).ToList();
            var allowed = BoardTheme.AllPossibleChars(BoardType.Starters).Concat(new[] {
                PokeName.Mew, PokeName.Celebi, PokeName.Jirachi, PokeName.Voltorb, PokeName.Electrode,
                PokeName.Regice, PokeName.Regirock, PokeName.Registeel}).Select(name => "/" + name + "/");
            Assert.AreEqual(64, pieces.Count);
            Assert.IsTrue(pieces.All(draw => allowed.Any(draw.Contains)));
        }

        [Test]
        public void SwapOnBoard() {
            StartSeededBoard();
            var before = Faces();

            // ClickCell(0, 0) clicks (412, 112) and tints that cell green. A click on (2, 2),
            // which is not next to it, clears the selection.
            GamePlayer.ClickCell(0, 0);
            Assert.AreEqual(1, GamePlayer.Screen("texture color(0,1,0,0.4)").Count);
            GamePlayer.ClickCell(2, 2);
            Assert.AreEqual(0, GamePlayer.Screen("texture color(0,1,0,0.4)").Count);

            // On the seed 2 board, swapping (0, 0) with (0, 1) makes no match: the bad move sound
            // plays and the faces are unchanged a second later.
            GamePlayer.ClickCell(0, 0);
            GamePlayer.ClickCell(0, 1);
            GamePlayer.Wait(1);
            Assert.AreEqual("audio/sfx/sfx_badmove", Audio.SFXPlayer.clip.name);
            CollectionAssert.AreEqual(before, Faces());

            // Swapping (0, 3) with (1, 3) does make a match. Three seconds later both counters
            // read 0003, the /64 counter reads 04, and the numbers drawn at x 85 add up to 6.
            GamePlayer.ClickCell(0, 3);
            GamePlayer.ClickCell(1, 3);
            GamePlayer.Wait(3);
            var labels = GamePlayer.Screen("label");
            CollectionAssert.AreNotEqual(before, Faces());
            Assert.Contains("label \"0003\" (1144,72,0,0)", labels);
            Assert.Contains("label \"0003\" (1144,185,0,0)", labels);
            Assert.Contains("label \"04/64\" (1139,525,0,0)", labels);
            Assert.AreEqual(6, labels.Where(draw => draw.Contains(" (85,")).Sum(draw => int.Parse(draw.Split('"')[1])));
        }

        [Test]
        public void HintTintsOneCellWithOneOfFiveHints() {
            StartSeededBoard();
            // A fresh board shows five poke ball icons. Pressing the hint button (425, 640, 171,
            // 63) tints one cell red and uses up one icon; pressing it again while that hint is
            // shown uses up none.
            Assert.AreEqual(5, GamePlayer.Screen("texture ball-icons/poke (").Count);

            GamePlayer.Click(500, 670);
            Assert.AreEqual(1, GamePlayer.Screen("texture color(1,0,0,0.4)").Count);
            Assert.AreEqual(4, GamePlayer.Screen("texture ball-icons/poke (").Count);

            GamePlayer.Click(500, 670);
            Assert.AreEqual(4, GamePlayer.Screen("texture ball-icons/poke (").Count);
        }

        [Test]
        public void PauseRestartsAndLeaves() {
            StartSeededBoard();
            GamePlayer.ClickCell(0, 3);
            GamePlayer.ClickCell(1, 3);
            GamePlayer.Wait(3);

            // (770, 670) pauses, and after one second the menu is up. (640, 360) hits restart,
            // which sets the score, the counter and the 3:00 clock back and closes the menu.
            GamePlayer.Click(770, 670);
            GamePlayer.Wait(1);
            var paused = GamePlayer.Frame();
            Assert.Contains("texture other/paused (483,180,315,90)", paused);
            Assert.Contains("button portuguese/buttons/restart (538,320,204,81)", paused);
            Assert.Contains("button portuguese/buttons/leave (538,403,204,81)", paused);

            GamePlayer.Click(640, 360);
            var restarted = GamePlayer.Frame();
            Assert.Contains("label \"0000\" (1144,72,0,0)", restarted);
            Assert.Contains("label \"00/64\" (1139,525,0,0)", restarted);
            Assert.Contains("label \"3:00\" (625,604,260,605)", restarted);
            Assert.IsFalse(restarted.Any(draw => draw.Contains("other/paused")));

            // After seven more seconds for the new countdown, the test pauses again and presses
            // leave at (640, 440), which returns to the level select.
            GamePlayer.Wait(7);
            GamePlayer.Click(770, 670);
            GamePlayer.Wait(1);
            GamePlayer.Click(640, 440);
            Assert.AreEqual(1, GamePlayer.Screen("label \"Iniciais\"").Count);
        }

        [Test]
        public void ShuffleDealsBoardWithMoves() {
            // Only the board view and the shuffle menu run here, with no Boot frame. (640, 380)
            // hits the shuffle button (555, 350, 171, 63), after which the board has moves and the
            // menu is gone.
            var shuffleMenu = new ShuffleMenu();
            var boardView = NoMovesBoardView(new PauseMenu(), shuffleMenu);
            var menu = GamePlayer.Frame(boardView, shuffleMenu);
            Assert.Contains("texture portuguese/other/nomoremoves (488,290,305,140)", menu);
            Assert.Contains("button portuguese/buttons/shuffle (555,350,171,63)", menu);

            GamePlayer.Click(640, 380, boardView, shuffleMenu);
            Assert.IsTrue(boardView.Model.HasPossibleMoves());
            Assert.IsFalse(GamePlayer.Frame(boardView, shuffleMenu).Any(draw => draw.Contains("shuffle")));
        }

        [Test]
        public void RestartWithNoMovesLeftHidesShuffleMenu() {
            var pauseMenu = new PauseMenu();
            var shuffleMenu = new ShuffleMenu();
            var boardView = NoMovesBoardView(pauseMenu, shuffleMenu);
            pauseMenu.HintButton = new HintButtonView(boardView);

            // The test pauses the board view directly and restarts it while the board has no
            // moves. The shuffle menu must stay hidden through the new countdown, and a click at
            // (412, 112) must select cell (0, 0).
            boardView.AlternateUserPause();
            GamePlayer.Wait(1, boardView, pauseMenu, shuffleMenu);
            GamePlayer.Click(640, 360, boardView, pauseMenu, shuffleMenu);
            GamePlayer.Wait(7, boardView, pauseMenu, shuffleMenu);
            Assert.IsFalse(GamePlayer.Frame(boardView, pauseMenu, shuffleMenu).Any(draw => draw.Contains("shuffle")));
            GamePlayer.Click(412, 112, boardView, pauseMenu, shuffleMenu);
            Assert.AreEqual(1, GamePlayer.Screen("texture color(0,1,0,0.4)", boardView).Count);
        }

        [Test]
        public void EndOfMatchSummarySavesProgress() {
            StartSeededBoard();
            GamePlayer.ClickCell(0, 3);
            GamePlayer.ClickCell(1, 3);
            // 181 seconds outlast the 3:00 match clock, so the summary appears. The match score
            // becomes the Starters high score, three Torchic breaks are counted, and progress is
            // written to the save file.
            GamePlayer.Wait(181);
            var summary = GamePlayer.Frame();
            Assert.Contains("texture portuguese/menu/postmatch/background (343,165,594,391)", summary);
            Assert.Contains("label \"04/64\" (461,364,200,200)", summary);
            Assert.AreEqual(56, User.ScoreInfo.GetHighScore(BoardType.Starters));
            Assert.Contains("label \"56\" (448,268,200,200)", summary);
            Assert.AreEqual(3, User.Pokedex.Get(PokeName.Torchic).TimesBroken);
            Assert.IsTrue(File.Exists(GamePlayer.SaveFile));

            GamePlayer.Click(520, 510);
            Assert.AreEqual(1, GamePlayer.Screen("label \"Maior Placar: 56\"").Count);
        }

        [Test]
        public void PokedexRegionsAndFaces() {
            // (480, 380) opens the Pokédex at Kanto and (1100, 350) moves to Johto. (190, 60)
            // picks a face, after which Bayleef is drawn at (1101, 88) with the label 00/80.
            GamePlayer.Click(480, 380);
            Assert.AreEqual("button face/Bulbasaur/11 (0,0,128,128)", GamePlayer.Screen("button face/")[0]);

            GamePlayer.Click(1100, 350);
            var johto = GamePlayer.Frame();
            Assert.AreEqual("button face/Chikorita/11 (0,0,128,128)", johto.First(draw => draw.StartsWith("button face/")));
            Assert.Contains("label \"Johto Pokédex\" (1093,560,232,200)", johto);

            GamePlayer.Click(190, 60);
            Assert.AreEqual(1, GamePlayer.Screen("texture face/Bayleef/11 (1101,88,128,128)").Count);
            Assert.AreEqual(1, GamePlayer.Screen("label \"00/80\"").Count);
        }

        [Test]
        public void TutorialCreditsOptionsAndRunAway() {
            // (480, 500) opens the tutorial, (140, 150) turns from the rule page to the game page,
            // and (1250, 690) returns to the title. (800, 500) and (1250, 690) then do the same
            // for the credits.
            GamePlayer.Click(480, 500);
            Assert.AreEqual(7, GamePlayer.Screen("/tutorial/buttons/").Count);
            Assert.AreEqual(1, GamePlayer.Screen("texture portuguese/tutorial/pages/rule").Count);
            GamePlayer.Click(140, 150);
            Assert.AreEqual(1, GamePlayer.Screen("texture portuguese/tutorial/pages/game").Count);
            GamePlayer.Click(1250, 690);

            GamePlayer.Click(800, 500);
            Assert.AreEqual(1, GamePlayer.Screen("texture portuguese/other/credits").Count);
            GamePlayer.Click(1250, 690);

            SceneManager.StartScene(SceneType.Options);
            Assert.AreEqual(1, GamePlayer.Screen("texture other/gametitle").Count);

            // (640, 620) hits the run away button (498, 576, 284, 88), which quits.
            GamePlayer.Click(640, 620);
            Assert.IsTrue(Application.isQuitting);
        }

        [Test]
        public void SavedProgressLoadsAndDamagedSaveStartsAnew() {
            // Forty Bulbasaur breaks, saved and then reloaded by Start, leave it acquired. A save
            // that cannot be read loads default progress: nothing acquired, in Portuguese.
            User.Pokedex.Get(PokeName.Bulbasaur).AddBrokenQuantity(40);
            User.Persist();
            GamePlayer.Start();
            Assert.IsTrue(User.Pokedex.Get(PokeName.Bulbasaur).Acquired);

            File.WriteAllText(GamePlayer.SaveFile, "not a save");
            GamePlayer.Start();
            Assert.IsFalse(User.Pokedex.Get(PokeName.Bulbasaur).Acquired);
            Assert.AreEqual(Language.Portuguese, User.Language);
        }

        [SetUp]
        public void Init() {
            // File.Delete does not throw when the file is missing, so each test calls Start with
            // no save on disk.
            File.Delete(GamePlayer.SaveFile);
            GamePlayer.Start();
        }

        /// <summary>
        /// Starters with a known board, after the countdown.
        /// </summary>
        private static void StartSeededBoard() {
            GamePlayer.Click(700, 380);
            // The seed is set after the level select opens and before play, so play deals the same
            // board every run. The seven seconds cover the transition and the countdown.
            JewelRandom.ChangeSeed(2);
            GamePlayer.Click(640, 80);
            GamePlayer.Wait(7);
        }

        /// <summary>
        /// A Starters board with no possible move, after the countdown.
        /// </summary>
        private static BoardView NoMovesBoardView(PauseMenu pauseMenu, ShuffleMenu shuffleMenu) {
            var theme = new BoardTheme(BoardType.Starters, User.Pokedex);
            var noMoves = new Math.Matrix<short>(8, 8, 0);
            // Cell (i, j) holds (i + 2j) mod 7, so row 0 reads 0, 2, 4, 6, 1, 3, 5, 0. Neighbours
            // differ by 1 down a column and by 2 along a row, and the assert confirms that no swap
            // makes a match.
            Board.Iterate((i, j) => noMoves.Set(i, j, (short)((i + 2 * j) % 7)));
            var board = new Board(noMoves, theme.Chars);
            Assert.IsFalse(board.HasPossibleMoves());
            var boardView = new BoardView(board, new BallMeterView(), new CharMeterView(theme), pauseMenu, shuffleMenu,
                                          theme, new TransitionView(TransitionState.Closed));
            GamePlayer.Wait(7, boardView, shuffleMenu);
            return boardView;
        }

        private static List<string> Faces() {
            return GamePlayer.Screen("face/").Where(draw => !draw.Contains("Pokeball")).ToList();
        }
    }

}
