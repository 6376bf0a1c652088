using System;
using System.IO;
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
            Application.persistentDataPath = DataFolder;
        }

        protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
        {
            Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"Expected {expected}, got {actual}");
        }

        public void Dispose()
        {
            FrameLoop.Reset();
            try
            {
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
