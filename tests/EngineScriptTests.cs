using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The scripts that stand alone: the tween demos (job 29), screen fitting (job 13), level layouts.</summary>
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
            Near(new Vector3(-1f, 3f, 0f), cubeA.position);
            Near(new Vector3(-2f, 2f, 0f), cubeB.position);
            FrameLoop.Run(1f);
            Assert.Equal(4f, target.position.x, 3);
            Near(new Vector3(1f, 1f, 0f), cubeA.position);
        }

        [Fact]
        public void CanvasAndCameraFitTheScreen()
        {
            Screen.width = 1920;
            Screen.height = 1080;
            CanvasScaler wide = Wire.Make<CanvasScaler>("Canvas");
            wide.gameObject.AddComponent<UICanvasScaller>();
            Camera camera = Wire.Make<Camera>("Camera");
            CameraAdjustSize adjust = Wire.Make<CameraAdjustSize>("Adjust");
            Wire.Set(adjust, "_camera", camera);
            Wire.Activate(wide.gameObject, camera.gameObject, adjust.gameObject);
            FrameLoop.Step();
            Assert.Equal(new Vector2(2732f, 1710f), wide.referenceResolution);
            Assert.Equal(0f, wide.matchWidthOrHeight);
            Assert.Equal(12f * 1080 / 1920 * 0.5f, camera.orthographicSize, 4);

            Screen.width = 1024;
            Screen.height = 768;
            CanvasScaler tablet = Wire.Make<CanvasScaler>("Canvas");
            tablet.gameObject.AddComponent<UICanvasScaller>();
            Wire.Activate(tablet.gameObject);
            Assert.Equal(1f, tablet.matchWidthOrHeight);
        }

        [Fact]
        public void ALevelLayoutIsReadFromItsFile()
        {
            TrickUIController ui = Wire.Make<TrickUIController>("TrickUIController");
            Wire.Activate(ui.gameObject);
            // Every level of the map has a layout, the three goal types in turn.
            for (int number = 1; number <= 121; number++)
            {
                ui._currentLevel = new LevelProfile();
                ui.OpenNextLevel(number);
                LevelProfile level = ui._currentLevel;
                Assert.Equal(number, level.NumberLevel);
                Assert.Equal(new[] { eTarget.CoinsStrike, eTarget.BallStrike, eTarget.BallTime }[number % 3], level._eTargetType);
                Assert.True(level._eTargetType == eTarget.BallTime ? level.CountTime > 0 : level.CountStrike > 0);
                Assert.Equal(level._ballsPosition.Count, level._numberBallsTexture.Count);
                Assert.Equal(level._ballsPosition.Count, level._ballsRotation.Count);
            }
            Assert.True(Constance.SomeWindowWasOpen);
        }
    }
}
