/*
 * Plays the whole tutorial by sending the mouse messages its components handle, with Input's mouse
 * position and axes set by hand and FrameLoop advancing frames. Each stage is aimed with its own
 * gesture and struck on the power bar, and the cue ball's velocity is checked to point at the
 * target ball. The test then stands in for physics: it sends the pocket its trigger message and
 * zeroes the cue ball's velocity. Stages 1 to 3 must end in a new TutorialScene and stage 4 in the
 * completed panel, after which level 1 is open and the game is back at StartLoading.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The four-stage tutorial, from the boot screen's tutorial button to its end.</summary>
    public class TutorialTests : GameTest
    {
        // The pocket the target ball of each stage is aimed at.
        private static readonly eNamePocketBot[] Targets = { eNamePocketBot.UpRight, eNamePocketBot.UpLeft, eNamePocketBot.UpRight, eNamePocketBot.DownLeft };

        /// <summary>
        /// Aims the cue until the power bar allows a strike: a drag on the table in stages 1 and 2,
        /// a tap on the target ball in stage 3, and a drag down the slow-aim wheel in stage 4.
        /// </summary>
        private static void Aim(TutorialScene s, int stage)
        {
            Vector3 p = s.CueBall.transform.position;
            if (stage <= 2)
            {
                // A drag on the table below the ball turns the cue.
                Input.mousePosition = s.ScreenPoint(p.x, p.y - 1f);
                // A Mouse X axis of 10 drives the drag. The loop sends up to 20 drag frames and
                // stops as soon as striking becomes possible.
                Input.axes["Mouse X"] = 10f;
                s.Table.SendMessage("OnMouseDown");
                for (int i = 0; i < 20 && !s.StrikePower.CanStrike; i++)
                {
                    s.Table.SendMessage("OnMouseDrag");
                    FrameLoop.Step();
                }
                // The axis is cleared so that later frames do not go on turning the cue.
                Input.axes.Clear();
            }
            else if (stage == 3)
            {
                s.TargetBall.SendMessage("OnMouseDown");
                FrameLoop.Run(0.3f);
            }
            else
            {
                // The wheel is pressed at y = 1 and dragged in four steps of 0.5 down to y = -1,
                // one frame each, before release.
                Input.mousePosition = s.ScreenPoint(-5f, 1f);
                s.SlowAim.SendMessage("OnMouseDown");
                foreach (float y in new[] { 0.5f, 0f, -0.5f, -1f })
                {
                    Input.mousePosition = s.ScreenPoint(-5f, y);
                    s.SlowAim.SendMessage("OnMouseDrag");
                    FrameLoop.Step();
                }
                s.SlowAim.SendMessage("OnMouseUp");
            }
        }

        /// <summary>
        /// Pulls the power bar from y = 0 down to y = -1.5 and releases it. No drag message is
        /// sent; only the mouse position changes between frames.
        /// </summary>
        private static void Strike(TutorialScene s)
        {
            Input.mousePosition = s.ScreenPoint(5f, 0f);
            s.StrikePower.SendMessage("OnMouseDown");
            FrameLoop.Run(0.1f);
            Input.mousePosition = s.ScreenPoint(5f, -1.5f);
            FrameLoop.Run(0.1f);
            s.StrikePower.SendMessage("OnMouseUp");
            FrameLoop.Run(0.3f);
        }

        [Fact]
        public void TheTutorialRunsItsFourStagesThenOpensLevelOne()
        {
            Scenes.Boot(DataFolder);
            // Single fails the test unless exactly one button has this name.
            Scenes.StartLoading.Loader.GetComponentsInChildren<UnityEngine.UI.Button>().Single(b => b.name == "ButtonTutorial").Click();
            Assert.True(FrameLoop.RunUntil(() => SceneManager.GetActiveScene().name == "TutorialScene", 5f));
            Assert.Equal("Tutorial", Constance.GetGameMode);

            for (int stage = 1; stage <= 4; stage++)
            {
                // The stage counter must follow the loop: 1 to 4.
                Assert.Equal(stage, ConstanseTutorial.StageTutorial);
                TutorialScene s = Scenes.Tutorial;
                FrameLoop.Run(0.1f);
                // Striking stays disabled until the stage has been aimed.
                Assert.False(s.StrikePower.CanStrike);
                if (stage == 4)
                {
                    // A press on the wheel below zero, held past the hand's 2 s grow: the drag
                    // turns the cue, and the hidden hand stays still.
                    GameObject hand = Wire.Get<GameObject>(s.SlowAim, "_handAnim");
                    // A single drag message, with no frame step, must already turn the cue by more
                    // than 0.5 degrees.
                    float angle = s.CueInBoard.transform.eulerAngles.z;
                    Input.mousePosition = s.ScreenPoint(-5f, -0.5f);
                    s.SlowAim.SendMessage("OnMouseDown");
                    Input.mousePosition = s.ScreenPoint(-5f, -1f);
                    s.SlowAim.SendMessage("OnMouseDrag");
                    Assert.True(s.CueInBoard.transform.eulerAngles.z < angle - 0.5f);
                    // 2.5 s is longer than the hand's 2 s grow, yet the hand stays hidden and
                    // keeps y = 1.58.
                    FrameLoop.Run(2.5f);
                    Assert.False(hand.activeSelf);
                    Assert.Equal(1.58f, hand.transform.position.y, 3);
                    s.SlowAim.SendMessage("OnMouseUp");
                }
                Aim(s, stage);
                // After aiming, a strike must be possible; the message names the failing stage.
                Assert.True(s.StrikePower.CanStrike, "stage " + stage);

                if (stage == 1)
                {
                    // A press on the power bar below the cue does not pull the cue before a drag.
                    GameObject cue = Wire.Get<GameObject>(s.StrikePower, "Cue");
                    // The press is at y = -1, below the cue, and after 0.1 s the cue is still at y
                    // = 0.
                    Input.mousePosition = s.ScreenPoint(5f, -1f);
                    s.StrikePower.SendMessage("OnMouseDown");
                    FrameLoop.Run(0.1f);
                    Assert.Equal(0f, cue.transform.position.y, 3);
                }
                Strike(s);
                Vector3 toTarget = s.TargetBall.transform.position - s.CueBall.transform.position;
                // The target direction drops its z, so the check is on the table plane: within 5
                // degrees of the target.
                Assert.True(Vector3.Angle(s.CueBall.velocity, new Vector3(toTarget.x, toTarget.y, 0f)) < 5f, "stage " + stage);
                // The cue is hidden once the strike is made.
                Assert.False(s.CueInBoard.activeSelf);

                // The physics engine's part: the target drops, then the cue ball stops.
                s.Pockets[(int)Targets[stage - 1]].SendMessage("OnTriggerEnter", s.TargetBall.GetComponent<Collider>());
                Assert.Equal(eInPocket.InPocket, s.TargetBall.BallInPocket);
                // A zero velocity stands for the cue ball coming to rest.
                s.CueBall.velocity = Vector3.zero;
                FrameLoop.Run(0.1f);
                if (stage < 4)
                {
                    // Each of the first three stages loads a new TutorialScene, which the loop
                    // fetches again at its start.
                    Assert.NotSame(s, Scenes.Tutorial);
                }
                else
                {
                    Assert.True(s.TutorialCompleted.activeSelf);
                }
            }

            // Finishing the tutorial leaves level 1 open as the last open level, then returns to
            // StartLoading within 3 s.
            ProfilePlayer.GetInFormationAboutLevel(1);
            Assert.True(ProfilePlayer.GetOpen);
            ProfilePlayer.GetInformation();
            Assert.Equal(1, ProfilePlayer.GetLastOpenLevel);
            Assert.True(FrameLoop.RunUntil(() => SceneManager.GetActiveScene().name == "StartLoading", 3f));
        }
    }
}
