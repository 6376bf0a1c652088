/*
 * Plays levels through the game's own scripts with no physics engine: each test starts a level,
 * then drives it with mouse positions, axes and touches set on Input, with SendMessage calls on
 * named parts of the level, and with FrameLoop time steps. The test stands in for physics by
 * sending trigger and collision messages and by zeroing velocities. The helpers share the _game
 * field, so each test must assign it from StartLevel before any of them runs, and again whenever
 * it starts a level anew. Results are read back from HUD texts, window objects, camera objects and
 * Constance values.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Playing a level; the test does the physics engine's part.</summary>
    public class LevelPlayTests : GameTest
    {
        /// <summary>
        /// Root of the level in play; Part, BallNo and Hud all search under it.
        /// </summary>
        private GameObject _game;

        /// <summary>
        /// Read through the singleton on each use, so after a restart it is the new level's cue
        /// ball.
        /// </summary>
        private static WhiteBallController White => WhiteBallController.Instance;

        private static float CueAngle => White.CueInBoard.transform.eulerAngles.z;

        /// <summary>
        /// The path is slash-separated and relative to the level root; a missing part gives null
        /// from Find, and then .gameObject throws.
        /// </summary>
        private GameObject Part(string path) => _game.transform.Find(path).gameObject;

        /// <summary>
        /// First throws if no ball in the level has that number.
        /// </summary>
        private Ball BallNo(BallNumber number) => _game.GetComponentsInChildren<Ball>().First(b => b.BallNumber == number);

        /// <summary>
        /// Reads a private Text field of the HUD controller by name; values are compared as
        /// strings, such as "5" or "250".
        /// </summary>
        private string Hud(string field) => Wire.Get<Text>(_game.GetComponentInChildren<GameSceneUIController>(), field).text;

        /// <summary>
        /// activeSelf is the window's own flag, whatever its parents' state.
        /// </summary>
        private bool Shown(string window) => Part("GameSceneUI/WindowControllerTrickShot/" + window).activeSelf;

        /// <summary>
        /// Runs frames while waiting for the window, with 2 s as the limit; the tests assert its
        /// result.
        /// </summary>
        private bool Opens(string window) => FrameLoop.RunUntil(() => Shown(window), 2f);

        /// <summary>
        /// Direction in the table's plane: z is dropped before normalizing, so from (0, 0, 5) to
        /// (3, 4, -1) gives (0.6, 0.8, 0).
        /// </summary>
        private static Vector3 Flat(Vector3 from, Vector3 to) => new Vector3(to.x - from.x, to.y - from.y, 0f).normalized;

        // The cue aims from the position detector through the cue ball; the ghost ball stops 0.23 short of the ball.
        private void AimsAt(Vector3 ball)
        {
            Vector3 aim = Flat(White.PositionDetector.transform.position, White.transform.position);
            Near(Flat(White.transform.position, ball), aim);
            // The ghost ball is expected 0.23 back from the target along the aim, at the fixed
            // depth -0.0836, within 0.002.
            Vector3 touch = ball - 0.23f * aim;
            Near(new Vector3(touch.x, touch.y, -0.0836f), Wire.Get<GameObject>(White, "WhiteCircle").transform.position, 2e-3f);
        }

        // The mouse over a world point, seen by an orthographic camera of size 3 centred at (0, cy).
        private static void Mouse(float x, float y, float cy = 0f)
        {
            // Inverts that camera: world x spans ±3 × the aspect ratio and y spans cy ± 3, so x =
            // 0 lands at width / 2 and y = cy + 1.2 at 0.7 × the height.
            Input.mousePosition = new Vector3((x / (3f * Screen.width / Screen.height) + 1f) * Screen.width / 2f, ((y - cy) / 3f + 1f) * Screen.height / 2f, 0f);
        }

        // The power cue, left of the table, its top at y = 1.2: pressed there (or lower), dragged down to y, let go.
        private void Pull(float y, float from = 1.2f)
        {
            Mouse(-5f, from);
            Part("StrikePower").SendMessage("OnMouseDown");
            Mouse(-5f, y);
            // One frame passes with the mouse at y before the release, so the drag is seen in an
            // update before OnMouseUp.
            FrameLoop.Step();
            Part("StrikePower").SendMessage("OnMouseUp");
        }

        private void Shoot()
        {
            // A full pull, 1.25 units down from the top; in PullingTheCueStrikes it gives 37 steps
            // of power, and the 0.6 s lets the shot start.
            Pull(-0.05f);
            FrameLoop.Run(0.6f);
        }

        /// <summary>
        /// The pocket's trigger is told the ball entered it; nothing moves the ball, and the same
        /// ball may be sent twice.
        /// </summary>
        private void Pot(Ball ball, string pocket) => Part("Table/Pocket" + pocket).SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());

        // Every ball comes to rest, then the game's settle check runs.
        private void Stop()
        {
            foreach (Rigidbody body in _game.GetComponentsInChildren<Rigidbody>())
            {
                body.velocity = Vector3.zero;
            }
            // 2.5 s leaves time for the settle check to see every body still.
            FrameLoop.Run(2.5f);
        }

        [Fact]
        public void AimingTurnsTheCue()
        {
            _game = StartLevel(1);
            Assert.True(White.CueInBoard.activeSelf);
            AimsAt(BallNo(BallNumber.Ball_1).transform.position);

            // 2D: a drag below the aimed ball turns the cue by Mouse X / (1.4 * 0.55).
            Part("ButtonChangeCamera2dOr3d").SendMessage("OnMouseDown");
            float angle = CueAngle;
            Mouse(0f, -2f);
            Input.axes["Mouse X"] = 2f;
            foreach (string message in new[] { "OnMouseDown", "OnMouseDrag", "OnMouseDrag", "OnMouseUp" })
            {
                Part("Table").SendMessage(message);
            }
            // Two drag messages with Mouse X at 2 are expected to turn the cue once in total: 2 /
            // 0.77 ≈ 2.597 degrees.
            Assert.Equal(angle + 2f / 0.77f, CueAngle, 3);
            FrameLoop.Run(0.4f);

            // 3D: a swipe turns it by Mouse X * 0.55 / the distance to the ghost ball.
            Part("ButtonChangeCamera2dOr3d").SendMessage("OnMouseDown");
            angle = CueAngle;
            // Measured in the table's plane, since Vector2 drops z; at a distance of 1.65 the
            // swipe would turn the cue by exactly 1 degree.
            float distance = Vector2.Distance(Wire.Get<GameObject>(White, "WhiteCircle").transform.position, White.transform.position);
            Input.axes["Mouse X"] = 3f;
            foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Moved, TouchPhase.Ended })
            {
                Input.touches.Add(new UnityEngine.Touch { phase = phase });
                FrameLoop.Step();
                // Each touch lasts one frame, so no phase is seen twice.
                Input.touches.Clear();
            }
            Assert.Equal(angle + 3f * 0.55f / distance, CueAngle, 3);

            // The slow-aim wheel: 0.7 degrees per unit of drag.
            angle = CueAngle;
            Mouse(5f, 0f);
            Part("SlowAim").SendMessage("OnMouseDown");
            Mouse(5f, 1f);
            Part("SlowAim").SendMessage("OnMouseDrag");
            Part("SlowAim").SendMessage("OnMouseUp");
            // The press at y = 0 and the drag to y = 1 make one unit, so the turn is 0.7 degrees.
            Assert.Equal(angle + 0.7f, CueAngle, 3);

            // A tap on the other ball.
            BallNo(BallNumber.Ball_2).SendMessage("OnMouseDown");
            Part("Table").SendMessage("OnMouseDown");
            Part("Table").SendMessage("OnMouseUp");
            // The tap on ball 2 and then on the table chooses it; 0.6 s later the cue must aim at
            // it.
            FrameLoop.Run(0.6f);
            AimsAt(BallNo(BallNumber.Ball_2).transform.position);
        }

        [Fact]
        public void PullingTheCueStrikes()
        {
            _game = StartLevel(1);
            Rigidbody body = White.GetComponent<Rigidbody>();
            // Neither pull goes down, first from the top to the top, then from 0.5 to 0.5, so no
            // power is set and the cue ball stays still.
            Pull(1.2f);
            FrameLoop.Run(1f);
            Assert.Equal(0, White.Steps);
            Assert.Equal(Vector3.zero, body.velocity);
            Pull(0.5f, 0.5f);
            FrameLoop.Run(1f);
            Assert.Equal(0, White.Steps);
            Assert.Equal(Vector3.zero, body.velocity);

            // The spin point dragged up-right of the big ball's centre (y = 20).
            Part("PointStrikeWhiteBall").SendMessage("OnMouseDown");
            // cy = 20 puts the press on the big ball's centre and the move half a unit up and
            // right of it.
            Mouse(0f, 20f, 20f);
            Part("BigBall").SendMessage("OnMouseDown");
            Mouse(0.5f, 20.5f, 20f);
            Part("BigBall").SendMessage("OnMouseOver");
            Part("BigBall").SendMessage("OnMouseUp");
            Vector3 spin = White.TrickShotAdd;
            // Both half-unit moves give 0.5 / 2.4 × 1000.1 ≈ 208.35, set on y and z with a minus
            // sign, while x stays 0.
            Near(new Vector3(0f, -0.5f / 2.4f * 1000.1f, -0.5f / 2.4f * 1000.1f), spin, 0.05f);

            Vector3 aim = Flat(White.PositionDetector.transform.position, White.transform.position);
            Pull(-0.05f);
            // The full pull of 1.25 units has set 37 steps already, before the 0.6 s run.
            Assert.Equal(37, White.Steps);
            // The slow-aim wheel, still shown as the shot starts, pressed and let go: it is not held.
            Assert.True(Part("SlowAim").activeSelf);
            Part("SlowAim").SendMessage("OnMouseDown");
            Part("SlowAim").SendMessage("OnMouseUp");
            Assert.False(Constance.SlowAimTouch);
            FrameLoop.Run(0.6f);
            // 37 / 0.8 = 46.25, truncated to 46; 46 × 0.031 = 1.426, divided by the ball mass and
            // taken along the aim, within 0.01.
            Near(aim * (int)(37 / 0.8f) * 0.031f / Constance.BallMass, body.velocity, 0.01f);
            // Only the axis is compared: both sides are normalized, so the size of the spin does
            // not matter.
            Near(Vector3.Cross(spin, aim).normalized, body.angularVelocity.normalized);
            Assert.Equal("1", Hud("_textCurrentCountStrike"));
        }

        [Fact]
        public void CameraViewsSwitch()
        {
            _game = StartLevel(1);
            // Cameras on inactive objects are left out, as GetComponentsInChildren skips them by
            // default, so On means the camera's object is active.
            bool On(string camera) => _game.GetComponentsInChildren<Camera>().Any(c => c.name == camera);
            Part("ButtonChangeCamera2dOr3d").SendMessage("OnMouseDown");
            Assert.Equal("2D", Constance.TrickShotGameMode);
            Assert.True(On("Camera2D") && !On("CameraInCue"));
            Part("ButtonChangeCamera2dOr3d").SendMessage("OnMouseDown");
            Assert.Equal("3D", Constance.TrickShotGameMode);
            Assert.True(On("CameraInCue") && !On("Camera2D"));

            // The overview, on the ghost ball's side; a swipe turns it and narrows its view (31.5 at 0 degrees, 28 at 90).
            Part("ButtonChangeCameraForRotate").SendMessage("OnMouseDown");
            Assert.True(On("CameraGeneralRight") && !On("CameraInCue"));
            Input.axes["Mouse X"] = 45f;
            Input.touches.Add(new UnityEngine.Touch { phase = TouchPhase.Moved });
            FrameLoop.Step();
            // The swipe is cleared after one frame so it is not seen again.
            Input.Clear();
            // The field of view goes from 31.5 at 0 degrees to 28 at 90; the 45-degree swipe gives
            // the midpoint, 29.75.
            Assert.Equal(29.75f, Part("RightCameraController/CameraGeneralRight").GetComponent<Camera>().fieldOfView, 2);
            Part("ButtonChangeCameraForRotate").SendMessage("OnMouseDown");
            Assert.True(On("CameraInCue") && !On("CameraGeneralRight"));

            // A shot sending ball 2 toward the up-right pocket.
            Vector3 ball2 = BallNo(BallNumber.Ball_2).transform.position;
            // Flat points from ball 2 to the up-right pocket at (4.6, 2.3); the ghost ball goes
            // 0.23 behind ball 2 on that line, so the cue drives it toward the pocket.
            White.FastRotate(ball2 - 0.23f * Flat(ball2, new Vector3(4.6f, 2.3f)));
            FrameLoop.Run(0.5f);
            Shoot();
            Assert.True(On("CameraPotUpRight") && !On("CameraInCue"));
            // The HUD canvas is rendered with the pot camera too.
            Assert.Equal("CameraPotUpRight", _game.GetComponentInChildren<Canvas>().worldCamera.name);
        }

        [Fact]
        public void PottingCounts()
        {
            _game = StartLevel(1);
            Ball ball1 = BallNo(BallNumber.Ball_1), ball2 = BallNo(BallNumber.Ball_2);
            Shoot();
            // Potting the cue ball costs a life, so six lives show as 5, and the ball is put back
            // at (-2.9, -0.35) on the table.
            Pot(White.GetComponent<Ball>(), "DownLeft");
            Stop();
            Assert.Equal("5", Hud("_textCountLife"));
            Near(new Vector3(-2.9f, -0.35f, Constance.PositionZBallsInTable), White.transform.position);
            Assert.True(White.CueInBoard.activeSelf);

            // The cue ball hits ball 2 first; ball 2 drops (a second contact does not count), then ball 1.
            Shoot();
            // The test reports the cue ball's first contact, as physics would.
            White.SendMessage("OnCollisionEnter", new Collision(ball2.GetComponent<Collider>()));
            Pot(ball2, "UpRight");
            // The repeat is ignored, so the count stays 1.
            Pot(ball2, "UpRight");
            Assert.Equal("1", Hud("_textCurrentCountBall"));
            // No trick shot is counted with one ball down; it counts once ball 1 drops too.
            Assert.Equal(0, Constance.ResultTrickShot);
            Pot(ball1, "DownRight");
            Assert.Equal("2", Hud("_textCurrentCountBall"));
            Assert.Equal(1, Constance.ResultAmazing);
            Assert.Equal(1, Constance.ResultTrickShot);
            Assert.True(Wire.Get<GameObject>(_game.GetComponentInChildren<GameController>(), "_amazing").activeSelf);
            FrameLoop.Run(0.6f);
            // With both balls of level 1 down, the star bar reads full 0.6 s later.
            Assert.Equal(1f, Wire.Get<Image>(_game.GetComponentInChildren<StarController>(), "_imageStarProgress").fillAmount);

            // Sunk deep in the right-hand pockets, the balls are held there, not pulled back to the table.
            foreach (Ball ball in new[] { ball1, ball2 })
            {
                // x = 4.45 is deep on the right; y = -2.65 is down-right, ball 1's pocket, and 1.9
                // is up-right, ball 2's.
                Vector3 sunk = new Vector3(4.45f, ball == ball1 ? -2.65f : 1.9f, -0.1f);
                ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
                ball.CheckPositionInPocket = true;
                ball.transform.position = sunk;
                // One step with the pocket check on must leave the ball where it was put.
                FrameLoop.Step();
                Near(sunk, ball.transform.position);
            }
        }

        [Fact]
        public void SettlingHandsBackTheShotWinsOrFails()
        {
            // Level 1 is a ball-strike level (1 % 3 picks BallStrike in the layout test), so
            // potting both its balls wins.
            _game = StartLevel(1);
            Shoot();
            Pot(BallNo(BallNumber.Ball_1), "DownRight");
            Pot(BallNo(BallNumber.Ball_2), "UpRight");
            Stop();
            Assert.True(Opens("TrickLevelWin"));

            // Six lives (three strikes and three more): each shot with no ball potted costs one.
            _game = StartLevel(1);
            // Counts down the HUD: after the first unpotted shot it shows 5, after the sixth 0,
            // and the seventh shot then finds no life left.
            for (int life = 5; life >= 0; life--)
            {
                Shoot();
                // The cue hides during the shot and is back once the balls settle.
                Assert.False(White.CueInBoard.activeSelf);
                Stop();
                Assert.True(White.CueInBoard.activeSelf);
                Assert.Equal(life.ToString(), Hud("_textCountLife"));
            }
            Shoot();
            Stop();
            Assert.True(Opens("NotEnoughtLifes"));
        }

        [Fact]
        public void TheTimerRunsOutOnATimeLevel()
        {
            // Level 2 is a time level, since 2 % 3 picks BallTime.
            _game = StartLevel(2);
            Image bar = Wire.Get<Image>(_game.GetComponentInChildren<StarController>(), "_imageStarProgress");
            Assert.True(FrameLoop.RunUntil(() => Hud("_textCountTime") == "59", 2f));
            FrameLoop.Run(18.5f);
            Assert.Equal("50", Hud("_textCountTime"));

            // 60 s: three stars down to 20, two down to 13, one down to 4.
            Assert.True(FrameLoop.RunUntil(() => Hud("_textCountTime") == "20", 60f));
            Assert.Equal(1f, bar.fillAmount);
            // Each fill is read 2.1 s after the clock reaches the given count: 0.75 at 19, 0.55 at
            // 12 and 0 at 3.
            foreach (var (count, fill) in new[] { ("19", 0.75f), ("12", 0.55f), ("3", 0f) })
            {
                FrameLoop.RunUntil(() => Hud("_textCountTime") == count);
                FrameLoop.Run(2.1f);
                Assert.Equal(fill, bar.fillAmount, 3);
            }

            // Time runs out mid-shot: the window waits for the balls to stop.
            Shoot();
            // The clock hits 0 while the shot runs; 2 s later the window is still hidden, as the
            // balls have not been stopped.
            Assert.True(FrameLoop.RunUntil(() => Hud("_textCountTime") == "0", 5f));
            FrameLoop.Run(2f);
            Assert.False(Shown("NotEnoughtTime"));
            Stop();
            Assert.True(Opens("NotEnoughtTime"));
        }

        // A coin-level shot whose cue ball comes to rest at (x, y).
        private void RestAt(float x, float y)
        {
            Shoot();
            // The ball is placed while the shot runs, before Stop, so the settle check reads its
            // sector at (x, y).
            White.transform.position = new Vector3(x, y, GameScene.TableZ);
            Stop();
        }

        [Fact]
        public void CoinsPayByTheSectorUnderTheBall()
        {
            // Level 3 is a coin level, since 3 % 3 = 0 picks CoinsStrike.
            _game = StartLevel(3);
            StarController stars = _game.GetComponentInChildren<StarController>();
            // Star 2 is expected at the same x as the star background.
            Assert.Equal(Wire.Get<GameObject>(stars, "_starBackground").transform.localPosition.x, Wire.Get<Image>(stars, "_star_2").transform.localPosition.x, 3);
            RestAt(2.6f, 0.5f);
            Assert.Equal("250", Hud("_textCurrentCountCoins"));
            Assert.Equal("1", Hud("_textCurrentCountStrike"));
            Assert.True(White.CueInBoard.activeSelf);
            RestAt(3.2f, 1.65f);
            // (2.6, 0.5) paid 250 and (3.2, 1.65) pays 1000 more, 1250 in all, past the 1000 the
            // level needs.
            Assert.Equal("1250", Hud("_textCurrentCountCoins"));
            Assert.True(Opens("TrickLevelWin"));

            // Five strikes of 50 fall short of 1000.
            _game = StartLevel(3);
            for (int strike = 1; strike <= 5; strike++)
            {
                Assert.False(Shown("NotEnoughtStrike"));
                // (-0.1, 0) pays 50 a strike: 5 × 50 = 250 after the loop.
                RestAt(-0.1f, 0f);
            }
            Assert.Equal("250", Hud("_textCurrentCountCoins"));
            Assert.True(Opens("NotEnoughtStrike"));

            // An ad grants five strikes over the level's count; once they are used, a second grant adds none and the next strike fails.
            for (int grant = 1; grant <= 2; grant++)
            {
                FrameLoop.Run(1f);
                // The rewarded video is made ready to finish, then the watch button is clicked as
                // a tap; its listeners run only if the button is active and interactable.
                Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
                Wire.Get<Button>(Part("GameSceneUI/WindowControllerTrickShot/NotEnoughtStrike").GetComponent<ViewNotEnoughtStrike>(), "_buttonWatch").Click();
                FrameLoop.Run(1f);
                // Grant 1 is followed by five strikes without the window, and grant 2 by one
                // strike, which already opens it again.
                for (int strike = grant == 1 ? 5 : 1; strike > 0; strike--)
                {
                    Assert.False(Shown("NotEnoughtStrike"));
                    RestAt(-0.1f, 0f);
                }
                Assert.True(Opens("NotEnoughtStrike"));
            }
        }

        [Fact]
        public void RestartAndBackToTheMap()
        {
            _game = StartLevel(1);
            MenuScene menu = Scenes.Menu;
            WindowControllerTrickShot.Instance.ResturtLevel();
            // One step after the restart the level is gone (a destroyed object equals null) and
            // the preloader shows.
            FrameLoop.Step();
            Assert.True(_game == null && menu.Preloader.gameObject.activeSelf);
            // No new level 1.9 s in; 0.2 s more and it exists, found again by its clone name.
            FrameLoop.Run(1.9f);
            Assert.Null(GameObject.Find("GameTrickShot(Clone)"));
            FrameLoop.Run(0.2f);
            _game = GameObject.Find("GameTrickShot(Clone)");
            Assert.False(White.CueInBoard.activeSelf);
            // The cue stays hidden 2.5 s after the level appears and shows by 2.8 s, by which time
            // the preloader is hidden and the flag is cleared.
            FrameLoop.Run(2.5f);
            Assert.False(White.CueInBoard.activeSelf);
            FrameLoop.Run(0.3f);
            Assert.True(White.CueInBoard.activeSelf);
            Assert.False(menu.Preloader.gameObject.activeSelf || Constance.SomeWindowWasOpen);

            // The flag is set so the check at the end can see the return to the map clear it.
            Constance.SomeWindowWasOpen = true;
            WindowControllerTrickShot.Instance.BackToMenu();
            FrameLoop.Step();
            Assert.True(menu.Menu.activeSelf && _game == null);
            // The preloader is placed at the menu camera's x.
            Assert.Equal(menu.Camera.transform.position.x, menu.Preloader.transform.position.x, 3);
            FrameLoop.Run(4.7f);
            // 4.7 s in, the preloader still covers the map and scrolling is off; 0.2 s later both
            // are undone and the flag is cleared.
            Assert.True(menu.Preloader.gameObject.activeSelf && !menu.Scroll.CanScroll);
            FrameLoop.Run(0.2f);
            Assert.False(menu.Preloader.gameObject.activeSelf || Constance.SomeWindowWasOpen);
            Assert.True(menu.Scroll.CanScroll);
        }
    }
}
