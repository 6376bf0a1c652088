/*
 * Starts levels from the map and exercises how they end: the win window's stars, saved progress
 * and next or restart buttons; the fail windows with their rewarded-ad bonus or return to the map;
 * the in-game settings window; and music and effect sounds following stored preferences. Row reads
 * the level database, Window finds a window under the game even while inactive, Fail forces a
 * failure, and BackOnTheMap confirms the level was torn down. The seconds passed to FrameLoop.Run
 * give animations and delayed steps time to finish before each check.
 */
using System.Linq;
using Host;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The level's windows and its sound, from a level started on the map.</summary>
    public class LevelWindowTests : GameTest
    {
        /// <summary>
        /// Opens the database anew on each call, so the row reflects saves made during the test.
        /// Single throws if the level has no row or more than one.
        /// </summary>
        private static LevelsModel Row(int level) => new DataService(Constance.NameDataBase).GetLevel(level).Single();

        /// <summary>
        /// Passing true includes inactive children, which windows are until they open.
        /// </summary>
        private static T Window<T>(GameObject game) where T : MonoBehaviour => game.GetComponentInChildren<T>(true);

        // Strikes used (levels 1, 3) or seconds left on the clock (level 2); the stars stored before.
        [Theory]
        [InlineData(1, 0, 5, 2, 2, false)]
        [InlineData(2, 1, 0, 3, 3, true)]
        [InlineData(3, 3, 3, 2, 3, true)]
        public void TheWinWindowScoresSavesAndOpensTheNextLevel(int level, int storedStars, int strikes, int shown, int saved, bool next)
        {
            GameObject game = StartLevel(level);
            // The stored record is written after the level starts, so the win is scored against
            // it. The saved count is the larger of stored and earned: level 3 earns 2 stars but
            // keeps its stored 3, while level 1 earns 2 over a stored 0 and saves 2.
            ProfilePlayer.UpdateLevelDate(level, storedStars, true, 9);
            // Three seconds let the level finish starting before strikes are added.
            FrameLoop.Run(3f);
            for (int i = 0; i < strikes; i++)
            {
                GameSceneUIController.Instance.AddCurrentCountStrike();
            }
            // Stopping the timer freezes the clock, so the time-goal level is scored on the
            // seconds showing.
            GameSceneUIController.Instance.StopTimerCoroutine();
            game.GetComponentInChildren<GameController>().TrickLevelComplete();
            // Nine seconds cover the win window opening and its star animation.
            FrameLoop.Run(9f);

            ViewTrickLevelWin win = Window<ViewTrickLevelWin>(game);
            Assert.True(win.gameObject.activeSelf);
            // A star counts only when it is active and scaled to nearly full size, so a star still
            // growing is not counted.
            int stars = new[] { "_imageStarOne", "_imageStarTwo", "_imageStarThree" }
                .Count(s => Wire.Get<Image>(win, s).gameObject.activeSelf && Wire.Get<Image>(win, s).transform.localScale.x > 0.99f);
            Assert.Equal(shown, stars);
            Assert.Equal(saved, Row(level).countStar);
            Assert.True(Row(level + 1).open);
            // The profile is re-read before GetLastOpenLevel is checked, so the value reflects the
            // unlock just saved.
            ProfilePlayer.GetInformation();
            Assert.Equal(level + 1, ProfilePlayer.GetLastOpenLevel);

            // Cases with next true press the next-level button and the others restart. Either way
            // the game object is destroyed, which Unity's overloaded == reports as null.
            Wire.Get<Button>(win, next ? "_buttonNextLevel" : "_buttonResturtLevel").Click();
            FrameLoop.Run(1.6f);
            Assert.True(game == null);
            Assert.Equal(next, Constance.Wins);
            Assert.Equal(next, Scenes.Menu.Menu.activeSelf);
            if (next)
            {
                // The map pans to the new level and opens its window; its Start builds that level.
                MenuScene menu = Scenes.Menu;
                // 7.5 s lets the camera reach the new level's position, compared to three
                // decimals.
                FrameLoop.Run(7.5f);
                Assert.Equal(menu.MenuController.GetPositionCamera(level + 1).x, menu.Camera.transform.position.x, 3);
                Assert.True(menu.LevelWindow.gameObject.activeSelf);
                Wire.Get<Button>(menu.LevelWindow, "_buttonStartLevel").Click();
                FrameLoop.Run(6f);
                // The rebuilt level is a new clone, found by its instance name.
                game = GameObject.Find("GameTrickShot(Clone)");
                Assert.Equal(level + 1, TrickUIController.Instance._currentLevel.NumberLevel);
                Assert.Equal(TrickUIController.Instance._currentLevel._ballsPosition.Count, game.GetComponentsInChildren<Ball>().Count(b => b.BallNumber != BallNumber.White));
            }
            else
            {
                // After a restart, five seconds let the replacement clone appear.
                FrameLoop.Run(5f);
                Assert.NotNull(GameObject.Find("GameTrickShot(Clone)"));
            }
            // In both branches the cue ends up on the table for the new game.
            Assert.True(WhiteBallController.Instance.CueInBoard.activeSelf);
        }

        /// <summary>
        /// Disables striking and stops the timer so nothing still in play changes the outcome, then
        /// fails the level. Single requires exactly one behaviour, active or not, whose object
        /// carries the window name, and that window must be open within two seconds.
        /// </summary>
        private static MonoBehaviour Fail(GameObject game, string window)
        {
            game.GetComponentInChildren<StrikePower_3D>().CanStrike = false;
            GameSceneUIController.Instance.StopTimerCoroutine();
            game.GetComponentInChildren<GameController>().TrickLevelFaild();
            FrameLoop.Run(2f);
            MonoBehaviour view = game.GetComponentsInChildren<MonoBehaviour>(true).Single(v => v.name == window);
            Assert.True(view.gameObject.activeSelf);
            return view;
        }

        /// <summary>
        /// Within a second the level must be destroyed and the map shown, with no win recorded.
        /// </summary>
        private static void BackOnTheMap(GameObject game)
        {
            FrameLoop.Run(1f);
            Assert.True(game == null);
            Assert.True(Scenes.Menu.Menu.activeSelf);
            Assert.False(Constance.Wins);
        }

        // The fail window of each goal type; what a finished ad grants: lives, seconds or strikes in all.
        [Theory]
        [InlineData(1, "NotEnoughtLifes", 38)]
        [InlineData(2, "NotEnoughtTime", 50)]
        [InlineData(3, "NotEnoughtStrike", 10)]
        public void AFailWindowGrantsAnAdsBonusElseGoesBackToTheMap(int level, string window, int granted)
        {
            GameObject game = StartLevel(level);
            GameSceneUIController hud = GameSceneUIController.Instance;
            MonoBehaviour view = Fail(game, window);
            // The ad is made ready as finished before the click, so the watch button finds one to
            // show.
            Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
            Wire.Get<Button>(view, "_buttonWatch").Click();
            FrameLoop.Run(1f);
            Assert.False(view.gameObject.activeSelf);
            // The array is indexed by level - 1, so level 1 reads lives, level 2 seconds and level
            // 3 total strikes; for example, level 2 expects CountSecond to be 50.
            Assert.Equal(granted, new[] { hud.CountLife, hud.CountSecond, hud.CountAllStrike }[level - 1]);
            Assert.True(game.GetComponentInChildren<StrikePower_3D>().CanStrike);
            Assert.False(Constance.SomeWindowWasOpen);

            // No ad is made ready before this second watch, and the check-internet window opens
            // instead; closing it returns to the map.
            view = Fail(game, window);
            Wire.Get<Button>(view, "_buttonWatch").Click();
            FrameLoop.Run(1f);
            Assert.False(view.gameObject.activeSelf);
            ViewGameCheckInternetWindow check = Window<ViewGameCheckInternetWindow>(game);
            Assert.True(check.gameObject.activeSelf);
            Wire.Get<Button>(check, "_buttonClose").Click();
            BackOnTheMap(game);

            // A fresh start covers the close button, which goes back to the map without an ad.
            game = StartLevel(level);
            Wire.Get<Button>(Fail(game, window), "_buttonClose").Click();
            BackOnTheMap(game);
        }

        [Fact]
        public void TheSettingsWindowShowsAndStoresSoundMusicAndQuality()
        {
            // Music starts off, and the reset flag and medium quality are stored before the level
            // starts, so the window opens in a known state.
            PlayerPrefs.SetInt("MUSIC", 0);
            ProfilePlayer.GetWasClearLevel = 1;
            ProfilePlayer.GetQuality = 2;
            ProfilePlayer.UpdateWasClearLevel();
            GameObject game = StartLevel(1);
            ViewSettingsWindowGameMode settings = Window<ViewSettingsWindowGameMode>(game);
            Button Button(string name) => Wire.Get<Button>(settings, name);
            string Shown(string name) => Button(name).GetComponent<Image>().sprite.name;
            game.GetComponentsInChildren<Button>().Single(b => b.name == "ButtonSettings").Click();
            FrameLoop.Run(1f);
            Assert.True(settings.gameObject.activeSelf);
            // The states are read from each button's sprite name. Sound was left at its default
            // and shows as on, while music shows as off.
            Assert.Equal("_imageButtonSoundTrue", Shown("_buttonSound"));
            Assert.Equal("_imageButtonMusicFalse", Shown("_buttonMusic"));
            // Opening quality shows the marker for the stored level, medium here, and not the hard
            // one.
            Button("_buttonQuality").Click();
            Assert.True(Wire.Get<GameObject>(settings, "_kolo_medium").activeSelf);
            Assert.False(Wire.Get<GameObject>(settings, "_kolo_hard").activeSelf);

            AudioSource music = Scenes.Menu.Sound.GetComponent<AudioSource>();
            // Turning music on and sound off plays the music and clears the game-sound flag. Both
            // are read back after PlayerPrefs.Reload, so the checks see the stored values.
            Button("_buttonMusic").Click();
            Button("_buttonSound").Click();
            Assert.True(music.isPlaying);
            Assert.False(Constance.PlaySoundGame);
            PlayerPrefs.Reload();
            Assert.Equal(1, PlayerPrefs.GetInt("MUSIC", 0));
            Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 1));
            Button("_buttonMusic").Click();
            Assert.False(music.isPlaying);

            MeshRenderer ball = game.GetComponentsInChildren<Ball>().First(b => b.BallNumber != BallNumber.White).GetComponent<MeshRenderer>();
            // Each choice is checked from storage: GetQuality is zeroed and re-read. The physics
            // step is 0.01 s for simple and hard and 0.008 s for medium, and medium uses the hard
            // ball material.
            foreach (var (name, quality, step, material) in new[] { ("Simple", 1, 0.01f, "Simple"), ("Medium", 2, 0.008f, "Hard"), ("Hard", 3, 0.01f, "Hard") })
            {
                Button("_button" + name + "Quality").Click();
                ProfilePlayer.GetQuality = 0;
                ProfilePlayer.GetInformation();
                Assert.Equal(quality, ProfilePlayer.GetQuality);
                Assert.Equal(step, Time.fixedDeltaTime);
                Assert.StartsWith("_materialBall" + material, ball.sharedMaterial.name);
            }

            // Continue clears the open-window flag at once, while the window itself closes over
            // the next second.
            Button("_buttonContinue").Click();
            Assert.False(Constance.SomeWindowWasOpen);
            FrameLoop.Run(1f);
            Assert.False(settings.gameObject.activeSelf);

            // OpenAllSettings opens the same window for its restart button. The old game is
            // destroyed and a new clone built within six seconds.
            game.GetComponentInChildren<GameController>().OpenAllSettings();
            FrameLoop.Run(0.5f);
            Button("_buttonResturtLevel").Click();
            FrameLoop.Run(6f);
            Assert.True(game == null);
            game = GameObject.Find("GameTrickShot(Clone)");
            Assert.True(WhiteBallController.Instance.CueInBoard.activeSelf);

            // Button and Shown capture the settings variable, so reassigning it to the new clone's
            // window makes them act on that window.
            settings = Window<ViewSettingsWindowGameMode>(game);
            game.GetComponentInChildren<GameController>().OpenAllSettings();
            FrameLoop.Run(0.5f);
            // Returning to the lobby destroys the game and shows the map within a second.
            Button("_buttonReturnLobby").Click();
            FrameLoop.Run(1f);
            Assert.True(game == null);
            Assert.True(Scenes.Menu.Menu.activeSelf);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void MusicAndGameSoundsFollowTheSettings(int on)
        {
            // Both preferences are set before the level starts: on is 1 for both on and 0 for both
            // off.
            PlayerPrefs.SetInt("MUSIC", on);
            PlayerPrefs.SetInt("SOUND", on);
            GameObject game = StartLevel(1);
            AudioSource audio = Scenes.Menu.Sound.GetComponent<AudioSource>();
            Assert.Equal(on == 1, audio.isPlaying);
            // With music off no clip is assigned, so clip?.name yields null.
            Assert.Equal(on == 1 ? "Background" : null, audio.clip?.name);

            // Earlier one-shots are cleared, so only the pocketed ball's sound is counted.
            audio.OneShots.Clear();
            Ball ball = game.GetComponentsInChildren<Ball>().First(b => b.BallNumber != BallNumber.White);
            // SendMessage calls the pocket's trigger handler directly with a non-white ball's
            // collider, as if that ball had rolled in.
            game.GetComponentInChildren<PocketController>().SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
            Assert.Equal(on == 1, audio.OneShots.Any(c => c.name == "BallInPocket_2"));
            Assert.Equal(on == 0, audio.OneShots.Count == 0);

            // The countdown ticks over the music; with sound turned off, stopping it ends the ticks.
            Scenes.Menu.Sound.PlayTimeTickTack(true);
            FrameLoop.Run(2f);
            // The ticks play as one-shots, so the background clip stays assigned while they sound.
            Assert.Equal(on == 1 ? "Background" : null, audio.clip?.name);
            Assert.Equal(on == 1, audio.OneShots.Any(c => c.name == "Tick"));
            // Sound is turned off before the countdown stops. After clearing, four seconds must
            // pass with no one-shots at all.
            Constance.PlaySoundGame = false;
            Scenes.Menu.Sound.PlayTimeTickTack(false);
            audio.OneShots.Clear();
            FrameLoop.Run(4f);
            Assert.Empty(audio.OneShots);

            // A script's Start may play through the manager before the manager's own Start has run.
            Constance.PlaySoundGame = true;
            // The manager is added to a bare object and used in the same step, before any frame
            // runs. PlaySound must still land one one-shot on that object's AudioSource.
            GameObject early = new GameObject("SoundManager");
            early.AddComponent<AudioSource>();
            early.AddComponent<SoundManager>();
            SoundManager.Instance.PlaySound(new SoundManager.Sound());
            Assert.Single(early.GetComponent<AudioSource>().OneShots);
        }
    }
}
