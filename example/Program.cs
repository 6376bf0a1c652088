using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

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
            Console.WriteLine($"== Scene: {SceneManager.GetActiveScene().name}, last open level {ProfilePlayer.GetLastOpenLevel}");
            return 0;
        }
    }
}
