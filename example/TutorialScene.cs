using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The "TutorialScene" scene: the table with the cue ball, the cue and six pockets; the stage's
    /// target ball made by GameControllerTutorial from the ball prefab; the power bar and the slow
    /// aim wheel beside the table. The stage is ConstanseTutorial.StageTutorial at load.
    /// </summary>
    public class TutorialScene
    {
        public Camera Camera;
        public TableControllerTutorialScene Table;
        public GameControllerTutorial Game;
        public WhiteBallControllerTutorial WhiteBallController;
        public Rigidbody CueBall;
        /// <summary>This stage's ball, made when the scene is activated.</summary>
        public Ball TargetBall;
        public GameObject CueInBoard;
        public StrikePowerScriptTutorial StrikePower;
        /// <summary>Active only in stage 4.</summary>
        public SlowAimTutorial SlowAim;
        /// <summary>The pocket triggers, indexed by eNamePocketBot (index 0, None, is empty).</summary>
        public PocketControllerTutorial[] Pockets = new PocketControllerTutorial[7];
        public GameObject TutorialCompleted;

        /// <summary>The screen point (for Input.mousePosition) over a point of the table plane.</summary>
        public Vector3 ScreenPoint(float x, float y) => Camera.WorldToScreenPoint(new Vector3(x, y, 0f));

        public static TutorialScene Build()
        {
            var scene = new TutorialScene();
            float z = Constance.PositionZBallsInTable;

            // The camera looks down +z on the table; the power bar and the slow aim wheel sit on
            // either side of the table, the completion banner in front.
            GameObject camera = Wire.Make("Main Camera", null, "MainCamera");
            camera.transform.position = new Vector3(0f, 0f, -10f);
            scene.Camera = camera.AddComponent<Camera>();
            scene.Camera.orthographic = true;
            scene.Camera.orthographicSize = 3f;
            Wire.Set(camera.AddComponent<CameraAdjustSize>(), "_camera", scene.Camera);
            scene.TutorialCompleted = Wire.Make("TutorialCompleted", camera.transform);

            GameObject table = Wire.Make("Table");
            table.AddComponent<BoxCollider>().size = new Vector3(9.4f, 5f, 0.1f);
            scene.Table = table.AddComponent<TableControllerTutorialScene>();
            scene.Game = Wire.Make<GameControllerTutorial>("GameController", table.transform);
            GameObject shadow = Wire.Make("ShadowStage", table.transform);

            // The cue ball; it stays off the balls' layer, so its aim casts only meet the target.
            Ball white = MakeBall("WhiteBall", table.transform, "WhiteBall", BallNumber.Ball_W);
            white.transform.position = ConstanseTutorial.PositionWhiteBallStage_1;
            scene.CueBall = white.GetComponent<Rigidbody>();
            scene.WhiteBallController = white.gameObject.AddComponent<WhiteBallControllerTutorial>();

            // The cue on the table (Start puts it on the cue ball) points along -x at angle 0: the
            // detector sits behind the ball, on the table plane, so the strike's push is flat.
            scene.CueInBoard = Wire.Make("CueInBoard", table.transform);
            scene.CueInBoard.transform.position = new Vector3(-2.9f, -0.37f, -2f);
            GameObject detector = Wire.Make("PositionDetector", scene.CueInBoard.transform);
            detector.transform.localPosition = new Vector3(1f, 0f, 2f + z);

            // The aim lines and the ghost-ball circle, found by name.
            foreach (string line in new[] { "Circle", "Line", "Line2", "Line3", "Line3_White" })
            {
                Wire.Make<LineRenderer>(line, table.transform);
            }

            // The target ball prefab: a root that is never activated, as a prefab asset.
            Ball prefab = MakeBall("Ball", null, "Ball", BallNumber.None);
            prefab.gameObject.layer = GameScene.BallLayer;

            // Six pocket triggers, each with its guide point a tenth of the way towards the table's
            // middle (0, -0.35); every pocket knows all six points.
            Vector3[] corners =
            {
                default, new Vector3(-4.45f, 1.95f, z), new Vector3(0f, 2.05f, z), new Vector3(4.45f, 1.95f, z),
                new Vector3(-4.45f, -2.65f, z), new Vector3(0f, -2.75f, z), new Vector3(4.45f, -2.65f, z)
            };
            string[] points = { null, "_pointPockeyUpLeft", "_pointPockeyUpCenter", "_pointPockeyUpRight", "_pointPockeyDownLeft", "_pointPockeyDownCenter", "_pointPockeyDownRight" };
            var guides = new GameObject[7];
            for (int i = 1; i <= 6; i++)
            {
                var pocket = (eNamePocketBot)i;
                SphereCollider trigger = Wire.Make<SphereCollider>("Pocket" + pocket, table.transform);
                trigger.isTrigger = true;
                trigger.radius = 0.3f;
                trigger.transform.position = corners[i];
                scene.Pockets[i] = trigger.gameObject.AddComponent<PocketControllerTutorial>();
                Wire.Set(scene.Pockets[i], "_eNamePocket", pocket);
                Wire.Set(scene.Pockets[i], "_gameControllerTutorial", scene.Game);
                guides[i] = Wire.Make("PointPocket" + pocket, table.transform);
                guides[i].transform.position = new Vector3(corners[i].x * 0.9f, corners[i].y * 0.9f - 0.035f, z);
            }
            for (int i = 1; i <= 6; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    Wire.Set(scene.Pockets[i], points[j], guides[j]);
                }
            }

            // The power bar: the cue on it is pulled down from its rest towards EndPosition.
            scene.StrikePower = Wire.Make<StrikePowerScriptTutorial>("StrikePower", camera.transform);
            scene.StrikePower.transform.localPosition = new Vector3(5f, 0f, 9f);
            scene.StrikePower.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 5f, 0.1f);
            GameObject cue = Wire.Make("Cue", scene.StrikePower.transform);
            GameObject end = Wire.Make("EndPosition", scene.StrikePower.transform);
            end.transform.localPosition = new Vector3(0f, -2f, 0f);

            // The slow aim wheel: three strip elements under the slider; on only in stage 4.
            scene.SlowAim = Wire.Make<SlowAimTutorial>("SlowAim", camera.transform);
            scene.SlowAim.transform.localPosition = new Vector3(-5f, 0f, 9f);
            scene.SlowAim.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 5f, 0.1f);
            GameObject slider = Wire.Make("MoveSlider", scene.SlowAim.transform);
            for (int i = 0; i < 3; i++)
            {
                SpriteRenderer element = Wire.Make<SpriteRenderer>("Element" + (i + 1), slider.transform);
                element.transform.localPosition = new Vector3(0f, 1f - i, 0f);
                Wire.Get<List<GameObject>>(scene.SlowAim, "_elements").Add(element.gameObject);
            }

            Wire.Set(scene.Game, "_shadowStage", new[] { shadow });
            Wire.Set(scene.Game, "_ballForTrickMode", prefab.gameObject);
            Wire.Set(scene.Game, "texturesArray", new Texture[] { new Texture2D { name = "texturesArray" } });
            Wire.Set(scene.Game, "_slowAim", scene.SlowAim.gameObject);

            WhiteBallControllerTutorial wb = scene.WhiteBallController;
            Wire.Set(wb, "textureWhiteBall", new Texture[] { new Texture2D { name = "textureWhiteBall" } });
            Wire.Set(wb, "WhiteBall", scene.CueBall);
            Wire.Set(wb, "_tableControllerTutorialScene", scene.Table);
            Wire.Set(wb, "_strikePowerScriptTutorial", scene.StrikePower);
            Wire.Set(wb, "_gameControllerTutorial", scene.Game);
            Wire.Set(wb, "_tutorialCompleted", scene.TutorialCompleted);
            Wire.Set(wb, "_slowAimTutorial", scene.SlowAim);
            wb.CueInBoard = scene.CueInBoard;
            wb.PositionDetector = detector;
            wb.layerMask = 1 << GameScene.BallLayer;

            Wire.Set(scene.Table, "_cueInBoard", scene.CueInBoard);

            Wire.Set(scene.StrikePower, "Cue", cue);
            Wire.Set(scene.StrikePower, "EndPosition", end);
            Wire.Set(scene.StrikePower, "CueInBoard", scene.CueInBoard);
            Wire.Set(scene.StrikePower, "PositionDetection", detector);

            Wire.Set(scene.SlowAim, "_moveSlider", slider);
            Wire.Set(scene.SlowAim, "_strikePowerScriptTutorial", scene.StrikePower);

            Wire.Placeholders(camera, table, prefab.gameObject);
            Wire.Activate(camera, table);
            var balls = Wire.Get<List<GameObject>>(scene.Game, "_ballsInTableTrickMode");
            scene.TargetBall = balls.Count > 0 ? balls[0].GetComponent<Ball>() : null;
            return scene;
        }

        /// <summary>A ball: body, collider and renderer, at the game's ball scale.</summary>
        private static Ball MakeBall(string name, Transform parent, string tag, BallNumber number)
        {
            GameObject go = Wire.Make(name, parent, tag);
            go.transform.localScale = new Vector3(0.23f, 0.23f, 0.23f);
            go.AddComponent<Rigidbody>();
            go.AddComponent<SphereCollider>();
            go.AddComponent<MeshRenderer>();
            Ball ball = go.AddComponent<Ball>();
            ball.BallNumber = number;
            return ball;
        }
    }
}
