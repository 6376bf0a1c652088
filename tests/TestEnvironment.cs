using System;
using System.IO;
using Host;
using UnityEngine.SceneManagement;
using UnityEngine;
using Xunit;

// The game keeps static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a new run of the game on an empty persistent folder.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataFolder;

        protected GameTest()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "billiards-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            Debug.Print = false;
            Debug.Messages.Clear();
            FrameLoop.Reset();
            Input.Clear();
            Screen.width = 1920;
            Screen.height = 1080;
            Application.persistentDataPath = DataFolder;
        }

        /// <summary>Boots the game as a new player would and runs until the map is up.</summary>
        protected MenuScene BootToMenu()
        {
            Scenes.Boot(DataFolder);
            Assert.True(FrameLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 5f));
            FrameLoop.Step();
            return Scenes.Menu;
        }

        /// <summary>A player who has seen the intro, with the given last open level.</summary>
        protected static void ReturningPlayer(int lastOpenLevel)
        {
            ProfilePlayer.GetLastOpenLevel = lastOpenLevel;
            ProfilePlayer.GetFirstStart = false;
            ProfilePlayer.UpdateLastOpenLevel();
        }

        /// <summary>Opens levels 1 to n, boots to the map and starts level n from its window; the running level.</summary>
        protected GameObject StartLevel(int level)
        {
            for (int i = 1; i <= level; i++)
            {
                ProfilePlayer.UpdateLevelDate(i, 0, true, 0);
            }
            ReturningPlayer(level);
            MenuScene menu = BootToMenu();
            menu.TrickUI.OpenWindowLevelSelect(level);
            FrameLoop.Run(1f);
            Wire.Get<UnityEngine.UI.Button>(menu.LevelWindow, "_buttonStartLevel").Click();
            FrameLoop.Run(6f);
            return GameObject.Find("GameTrickShot(Clone)");
        }

        protected static void Tap(EachLevel marker)
        {
            var data = new UnityEngine.EventSystems.PointerEventData();
            ((UnityEngine.EventSystems.IPointerDownHandler)marker).OnPointerDown(data);
            FrameLoop.Run(0.1f);
            ((UnityEngine.EventSystems.IPointerUpHandler)marker).OnPointerUp(data);
            FrameLoop.Run(1.5f);
        }

        protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
        {
            Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"Expected {expected}, got {actual}");
        }

        public void Dispose()
        {
            string exception = Debug.Messages.Find(m => m.StartsWith("Exception:", StringComparison.Ordinal));
            FrameLoop.Reset();
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
            // The engine logs an exception in a script and goes on; a test fails on it.
            Assert.Null(exception);
        }
    }
}
