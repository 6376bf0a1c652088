/*
 * Drives the menu and a started level through simulated frames. It checks that the level-select
 * start button builds the trick-shot game and that each level's balls, blocked pockets and
 * goal-type HUD match its stored LevelProfile. FrameLoop.Run advances the simulated clock, so each
 * assertion depends on how many seconds have passed since the action before it.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Starting a level and its set-up from the layout.</summary>
    public class LevelSetUpTests : GameTest
    {
        [Fact]
        public void TheStartButtonLoadsTheLevelAndHandsTheCueOver()
        {
            ReturningPlayer(1);
            MenuScene menu = BootToMenu();
            menu.TrickUI.OpenWindowLevelSelect(1);
            // One second lets the level window open before its start button is pressed.
            FrameLoop.Run(1f);
            Wire.Get<Button>(menu.LevelWindow, "_buttonStartLevel").Click();
            // At 1.1 s after the click the game clone exists, but the preloader still covers it
            // and the cue is hidden; these checks pin that in-between state.
            FrameLoop.Run(1.1f);
            Assert.NotNull(GameObject.Find("GameTrickShot(Clone)"));
            Assert.True(menu.Preloader.gameObject.activeSelf);
            Assert.False(menu.Menu.activeSelf);
            Assert.Equal("Trick", Constance.GetGameMode);
            Assert.False(WhiteBallController.Instance.CueInBoard.activeSelf);

            // A further 4.8 s (5.9 s after the click) is enough for the preloader to close and the
            // cue to appear on the table, with no window left flagged open.
            FrameLoop.Run(4.8f);
            Assert.False(menu.Preloader.gameObject.activeSelf);
            Assert.True(WhiteBallController.Instance.CueInBoard.activeSelf);
            Assert.False(Constance.SomeWindowWasOpen);
        }

        /// <summary>
        /// Each of levels 1 to 3 is checked against its own profile, so the switch below covers
        /// whichever goal type that level has.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void ALevelIsSetUpFromItsLayout(int number)
        {
            GameObject game = StartLevel(number);
            LevelProfile level = TrickUIController.Instance._currentLevel;
            Assert.Equal(number, level.NumberLevel);

            // The white ball is left out so only layout balls are counted, and each layout
            // position needs some ball within 0.001 units to allow for float rounding.
            Ball[] balls = game.GetComponentsInChildren<Ball>().Where(b => b.BallNumber != BallNumber.White).ToArray();
            Assert.Equal(level._ballsPosition.Count, balls.Length);
            foreach (Vector3 position in level._ballsPosition)
            {
                Assert.Contains(balls, b => Vector3.Distance(b.transform.position, position) < 1e-3f);
            }

            GameController controller = game.GetComponentInChildren<GameController>();
            // The names are in pocket order, so index i - 1 maps pocket number i to its blocker.
            // For example, if only _blockPotUpCenter and _blockPotDownLeft are active, blocked is
            // {2, 6}. The layout list is sorted before comparing, so it may be stored in any
            // order.
            string[] blockers = { "_blocPotUpLeft", "_blockPotUpCenter", "_blockPotUpRight", "_blockPotDownRight", "_blockPotDownCenter", "_blockPotDownLeft" };
            var blocked = Enumerable.Range(1, 6).Where(i => Wire.Get<GameObject>(controller, blockers[i - 1]).activeSelf);
            Assert.Equal(level._numberBlockPots.OrderBy(i => i), blocked);

            GameSceneUIController hud = game.GetComponentInChildren<GameSceneUIController>();
            string Hud(string field) => Wire.Get<Text>(hud, field).text;
            Image starBar = Wire.Get<Image>(game.GetComponentInChildren<StarController>(), "_imageStarProgress");
            // Ball-strike levels show lives as strikes plus three. Ball-time levels show a clock
            // between 5 s under and 2 s over the stored time, since it may already have ticked,
            // and a full star bar. Other goals show coin and strike totals with zero coins taken.
            switch (level._eTargetType)
            {
                case eTarget.BallStrike:
                    Assert.Equal(level.CountBall.ToString(), Hud("_textAllBalls"));
                    Assert.Equal((level.CountStrike + 3).ToString(), Hud("_textCountLife"));
                    Assert.Equal(0f, starBar.fillAmount);
                    break;
                case eTarget.BallTime:
                    Assert.InRange(int.Parse(Hud("_textCountTime")), level.CountTime - 5, level.CountTime + 2);
                    Assert.Equal(level.CountBall.ToString(), Hud("_textAllBalls"));
                    Assert.Equal(1f, starBar.fillAmount);
                    break;
                default:
                    Assert.Equal(level.CountCoins.ToString(), Hud("_textAllCountCoins"));
                    Assert.Equal(level.CountStrike.ToString(), Hud("_textAllCountStrike"));
                    Assert.Equal("0", Hud("_textCurrentCountCoins"));
                    Assert.Equal(0f, starBar.fillAmount);
                    break;
            }
        }
    }
}
