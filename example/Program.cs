using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The start: boots the game on a persistent folder (an empty one, or the one given) and
    /// plays what a new player sees, printing the game's log and what changed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "billiards-" + Guid.NewGuid().ToString("N"));
            Console.WriteLine("Persistent folder: " + folder);
            Scenes.Boot(folder);
            FrameLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 10f);
            Report("Boot done");

            MenuScene menu = Scenes.Menu;
            FrameLoop.RunUntil(() => menu.LevelWindow.gameObject.activeSelf, 15f);
            FrameLoop.Run(2f);
            Report($"Intro done: camera x {menu.Camera.transform.position.x:F2}, window '{Wire.Get<Text>(menu.LevelWindow, "_textNumberLevel").text}'");

            Wire.Get<Button>(menu.LevelWindow, "_buttonStartLevel").Click();
            FrameLoop.RunUntil(() => GameObject.Find("GameTrickShot(Clone)") != null, 5f);
            Report("Start pressed: loading screen " + (menu.Preloader.gameObject.activeSelf ? "shown" : "hidden"));
            FrameLoop.Run(5f);

            LevelProfile level = TrickUIController.Instance._currentLevel;
            GameObject game = GameObject.Find("GameTrickShot(Clone)");
            int balls = game == null ? 0 : game.GetComponentsInChildren<Ball>().Count(b => b.BallNumber != BallNumber.White);
            Report($"Level {level.NumberLevel}: goal {level._eTargetType}, strikes {level.CountStrike}, balls on the table {balls}, "
                + $"loading screen {(menu.Preloader.gameObject.activeSelf ? "shown" : "hidden")}");
            if (WhiteBallController.Instance != null)
            {
                Report($"Cue angle {WhiteBallController.Instance.CueInBoard.transform.eulerAngles.z:F1}");
            }
            int errors = UnityEngine.Debug.Messages.Count(m => m.StartsWith("Exception:", StringComparison.Ordinal));
            Console.WriteLine($"== {errors} exception(s) logged");
            return errors == 0 ? 0 : 1;
        }

        private static void Report(string what)
        {
            Console.WriteLine($"== [{Time.time:F1} s] scene {SceneManager.GetActiveScene().name}, last open level {ProfilePlayer.GetLastOpenLevel}: {what}");
        }
    }
}
