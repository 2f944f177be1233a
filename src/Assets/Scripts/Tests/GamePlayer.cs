#region
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using UnityEngine;

#endregion

namespace Test {

    /// <summary>
    /// Every test saves in a new temporary folder, set before anything touches User.
    /// </summary>
    [SetUpFixture]
    public class SaveFolder {
        /// <summary>
        /// A SetUpFixture runs once before all tests in namespace Test, so they all share one
        /// folder. GameTest deletes the save file before each test.
        /// </summary>
        [OneTimeSetUp]
        public void UseNewFolder() {
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Application.persistentDataPath);
        }

        [OneTimeTearDown]
        public void RemoveFolder() {
            // The delete is recursive, so the save file and anything else written here are
            // removed.
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    /// <summary>
    /// Plays Unity's part for the tests: starts Boot, runs its frames and feeds it mouse, keys and time.
    /// </summary>
    public static class GamePlayer {
        private static Boot boot;

        public static string SaveFile {
            get { return Path.Combine(Application.persistentDataPath, "bepokedsave.dat"); }
        }

        /// <summary>
        /// A new start of the program: User loads the saved progress as its static constructor does,
        /// resources follow its language, and the title screen is shown.
        /// </summary>
        public static void Start(int width = 1280, int height = 720) {
            UnityEngine.Screen.width = width;
            UnityEngine.Screen.height = height;
            Application.isQuitting = false;
            // This calls User's private Load and sets its private fields, repeating what its
            // static constructor does. A static constructor runs only once per process.
            var data = (UserData)typeof(User).GetMethod("Load", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            SetUser("_score", new ScoreInfo(data));
            SetUser("_pokedex", new Pokedex(data));
            SetUser("_language", data.language);
            // Resources are reloaded after the language is set, so textures follow the loaded
            // language.
            ResourcesLoader.Reload(User.Language);
            boot = new Boot {BGSound = new AudioSource(), SFXSound = new AudioSource()};
            typeof(Boot).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(boot, null);
            // SceneManager's static constructor has already run, so the title is rebuilt here with
            // the reloaded language. At other sizes the screen Boot chose is left in place.
            if (width == 1280 && height == 720) {
                SceneManager.StartScene(SceneType.TitleScreen);
            }
        }

        private static void SetUser(string field, object value) {
            typeof(User).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        /// <summary>
        /// Runs one frame of Boot, or of the given objects, and returns what it drew.
        /// </summary>
        public static List<string> Frame(params GUIObject[] objects) {
            // The list is cleared so the result holds only this frame's draws.
            GUI.drawn.Clear();
            // With no objects, a whole Boot frame runs. Otherwise only the given objects are
            // drawn, and SceneManager is bypassed.
            if (objects.Length == 0) {
                typeof(Boot).GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(boot, null);
            }
            foreach (GUIObject guiObject in objects) {
                guiObject.OnGUI();
            }
            // Each frame advances time by 1/30 s, so Wait(0.5f) runs 15 frames and Wait(1) runs
            // 30.
            Time.time += 1f / 30;
            return new List<string>(GUI.drawn);
        }

        public static List<string> Screen(string text, params GUIObject[] objects) {
            return Frame(objects).Where(draw => draw.Contains(text)).ToList();
        }

        public static void Wait(float seconds, params GUIObject[] objects) {
            for (int i = 0; i < seconds * 30; i++) {
                Frame(objects);
            }
        }

        /// <summary>
        /// Mouse button 0 pressed and released at the GUI point (x, y), then one more frame.
        /// </summary>
        public static void Click(float x, float y, params GUIObject[] objects) {
            // GUI y grows downward and mouse y grows upward. At height 720, a click at y 380
            // becomes mouse y 340.
            Input.mousePosition = new Vector3(x, UnityEngine.Screen.height - y, 0);
            Input.mouseButton0 = true;
            Frame(objects);
            Input.mouseButton0 = false;
            Input.mouseButton0Released = true;
            Frame(objects);
            Input.mouseButton0Released = false;
            Frame(objects);
        }

        /// <summary>
        /// The key is held for one frame only.
        /// </summary>
        public static void Key(KeyCode key) {
            Input.heldKeys.Add(key);
            Frame();
            Input.heldKeys.Clear();
        }

        /// <summary>
        /// The cell at row i, column j of the board.
        /// </summary>
        public static void ClickCell(int i, int j) {
            // Cell (0,0) is at (412,112), with a 65-pixel pitch. For example, ClickCell(2,2)
            // clicks (542,242).
            Click(412 + 65 * j, 112 + 65 * i);
        }
    }

}
