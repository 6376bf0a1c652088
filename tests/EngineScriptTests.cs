/*
 * Builds standalone scripts with the Wire helpers (objects, private fields, activation) and
 * advances game time with FrameLoop, then checks end results only: where the tween demos leave
 * their targets, how the menu's canvas scaler and the tutorial camera adapt to two screen shapes,
 * and that the level loader yields a consistent layout for each of the 121 map levels.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The scripts that stand alone: the tween demos, screen fitting, level layouts.</summary>
    public class EngineScriptTests : GameTest
    {
        [Fact]
        public void TweenScriptsMoveTheirTargets()
        {
            Transform cubeA = Wire.Make("cubeA").transform;
            Transform cubeB = Wire.Make("cubeB").transform;
            cubeA.position = new Vector3(1f, 1f, 0f);
            Basics basics = Wire.Make<Basics>("Basics");
            Wire.Set(basics, "cubeA", cubeA);
            Wire.Set(basics, "cubeB", cubeB);
            Transform target = Wire.Make("target").transform;
            Sequences sequences = Wire.Make<Sequences>("Sequences");
            Wire.Set(sequences, "target", target);
            Wire.Activate(cubeA.gameObject, cubeB.gameObject, basics.gameObject, target.gameObject, sequences.gameObject);

            FrameLoop.Run(1f);
            // One second in, cubeA has moved by (-2, 2) from the (1, 1, 0) it was given; after the
            // second run it is back there.
            Near(new Vector3(-1f, 3f, 0f), cubeA.position);
            Near(new Vector3(-2f, 2f, 0f), cubeB.position);
            FrameLoop.Run(1f);
            Assert.Equal(4f, target.position.x, 3);
            Near(new Vector3(1f, 1f, 0f), cubeA.position);
        }

        [Fact]
        public void CanvasAndCameraFitTheScreen()
        {
            // A tablet: the map's canvas matches the height.
            Screen.width = 1024;
            Screen.height = 768;
            CanvasScaler canvas = BootToMenu().TrickUI.GetComponent<CanvasScaler>();
            Assert.Equal(new Vector2(2732f, 1710f), canvas.referenceResolution);
            Assert.Equal(1f, canvas.matchWidthOrHeight);

            // A wide phone: the map's canvas matches the width; the tutorial's camera keeps 12 units across.
            Screen.width = 1920;
            Screen.height = 1080;
            // The menu is loaded again so its scaler is set up for the new screen; one step passes
            // before it is read.
            SceneManager.LoadScene("Menu");
            FrameLoop.Step();
            Assert.Equal(0f, Scenes.Menu.TrickUI.GetComponent<CanvasScaler>().matchWidthOrHeight);
            SceneManager.LoadScene("TutorialScene");
            FrameLoop.Run(0.1f);
            // orthographicSize is half the visible height, so 12 units across at 1920 by 1080
            // gives 12 × 1080 / 1920 = 6.75 units high and a size of 3.375.
            Assert.Equal(12f * 1080 / 1920 * 0.5f, Scenes.Tutorial.Camera.orthographicSize, 4);
        }

        [Fact]
        public void ALevelLayoutIsReadFromItsFile()
        {
            TrickUIController ui = Wire.Make<TrickUIController>("TrickUIController");
            Wire.Activate(ui.gameObject);
            // Every level of the map has a layout, the three goal types in turn.
            for (int number = 1; number <= 121; number++)
            {
                // A fresh profile for each number, so a list or count left from the previous level
                // cannot make the checks pass.
                ui._currentLevel = new LevelProfile();
                ui.OpenNextLevel(number);
                LevelProfile level = ui._currentLevel;
                Assert.Equal(number, level.NumberLevel);
                // number % 3 picks the expected goal: level 1 gives BallStrike, 2 BallTime, 3
                // CoinsStrike, and 4 BallStrike again.
                Assert.Equal(new[] { eTarget.CoinsStrike, eTarget.BallStrike, eTarget.BallTime }[number % 3], level._eTargetType);
                Assert.True(level._eTargetType == eTarget.BallTime ? level.CountTime > 0 : level.CountStrike > 0);
                Assert.Equal(level._ballsPosition.Count, level._numberBallsTexture.Count);
                Assert.Equal(level._ballsPosition.Count, level._ballsRotation.Count);
            }
            Assert.True(Constance.SomeWindowWasOpen);
        }
    }
}
