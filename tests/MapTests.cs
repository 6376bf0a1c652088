/*
 * Boots the Menu scene with chosen progress and checks the level map. The checks cover the
 * one-time level reset, the progress shown by locations, markers and camera, touch scrolling and
 * its settling, the settings panel, the camera move after a win, the notice windows, the animated
 * decorations and the loading-screen circles. Touch and Drag feed synthetic touches one frame at a
 * time. BackFromAWin re-shows the menu as if returning from a won level, and Look turns a
 * decoration into a comparable string. Progress is stored through ProfilePlayer and
 * ReturningPlayer before BootToMenu, and FrameLoop lets time pass before each assertion.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map's parts, from their entry points in the "Menu" scene.</summary>
    public class MapTests : GameTest
    {
        [Fact]
        public void TheOneTimeResetClearsTheLevels()
        {
            // A value of 0 leaves the reset to run at boot. Levels 1 and 2 are stored with stars
            // to show what it wipes, and quality 3 shows it leaves other settings alone.
            ProfilePlayer.GetWasClearLevel = 0;
            ProfilePlayer.GetQuality = 3;
            ProfilePlayer.UpdateWasClearLevel();
            ProfilePlayer.UpdateLevelDate(1, 3, true, 10);
            ProfilePlayer.UpdateLevelDate(2, 2, true, 12);
            ReturningPlayer(2);
            MenuScene menu = BootToMenu();

            // After the reset, level 1 stays open with no stars and level 2 is closed. The last
            // open level falls back to 1, and the reset is marked done with its mask hidden.
            ProfilePlayer.GetInFormationAboutLevel(1);
            Assert.True(ProfilePlayer.GetOpen);
            Assert.Equal(0, ProfilePlayer.GetCountStar);
            ProfilePlayer.GetInFormationAboutLevel(2);
            Assert.False(ProfilePlayer.GetOpen);
            ProfilePlayer.GetInformation();
            Assert.Equal(1, ProfilePlayer.GetLastOpenLevel);
            Assert.Equal(1, ProfilePlayer.GetWasClearLevel);
            Assert.False(Constance.NeedUpdateLevel);
            Assert.False(Wire.Get<GameObject>(menu.MenuController, "_maskUpdate").activeSelf);

            // A player who opened every level: the reset ends after the last one.
            ProfilePlayer.GetWasClearLevel = 0;
            ProfilePlayer.UpdateWasClearLevel();
            // All 121 levels are stored open. After boot level 121 is closed and the reset still
            // completes with its mask hidden.
            for (int level = 1; level <= 121; level++)
            {
                ProfilePlayer.UpdateLevelDate(level, 3, true, 10);
            }
            menu = BootToMenu();
            ProfilePlayer.GetInFormationAboutLevel(121);
            Assert.False(ProfilePlayer.GetOpen);
            ProfilePlayer.GetInformation();
            Assert.Equal(1, ProfilePlayer.GetWasClearLevel);
            Assert.False(Constance.NeedUpdateLevel);
            Assert.False(Wire.Get<GameObject>(menu.MenuController, "_maskUpdate").activeSelf);
        }

        [Fact]
        public void TheMapShowsProgress()
        {
            // Level 1 has two stars and level 2 is open but unplayed. With level 2 as the last
            // open level, only the first location shows.
            ProfilePlayer.UpdateLevelDate(1, 2, true, 5);
            ProfilePlayer.UpdateLevelDate(2, 0, true, 0);
            ReturningPlayer(2);
            MenuScene menu = BootToMenu();

            Assert.True(menu.Location1.gameObject.activeSelf);
            Assert.False(menu.Location2.gameObject.activeSelf);
            Assert.False(menu.Location4.gameObject.activeSelf);
            // Stars turns a marker's three star sprites into on/off flags; marker 0 is level 1, so
            // it shows two of three.
            bool[] Stars(EachLevel m) => Enumerable.Range(1, 3).Select(i => Wire.Get<SpriteRenderer>(m, "_spriteStart_" + i).gameObject.activeSelf).ToArray();
            Assert.Equal(new[] { true, true, false }, Stars(menu.Markers[0]));
            Assert.Equal(new[] { false, false, false }, Stars(menu.Markers[1]));
            // The current light is on level 2's marker and the green light on cleared level 1,
            // while level 3's marker sprite is hidden. The camera starts at level 2's position.
            Assert.True(Wire.Get<GameObject>(menu.Markers[1], "_currentLight").activeSelf);
            Assert.True(Wire.Get<GameObject>(menu.Markers[0], "_greenLight").activeSelf);
            Assert.False(menu.Markers[2].GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(menu.MenuController.GetPositionCamera(2).x, menu.Camera.transform.position.x, 3);

            // With level 30 last open, the second location appears, the third stays hidden, and
            // the camera starts at level 30.
            ReturningPlayer(30);
            menu = BootToMenu();
            Assert.True(menu.Location2.gameObject.activeSelf);
            Assert.False(menu.Location3.gameObject.activeSelf);
            Assert.Equal("TrickLevelMap/AllBlock/night_09", Wire.Get<GameObject>(menu.Location2, "_block_1").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(menu.MenuController.GetPositionCamera(30).x, menu.Camera.transform.position.x, 3);
        }

        /// <summary>
        /// Replaces all touches with one at height 500 with the given x and phase, then runs one
        /// frame so the map reads it.
        /// </summary>
        private static void Touch(float x, TouchPhase phase)
        {
            Input.touches.Clear();
            Input.touches.Add(new UnityEngine.Touch { position = new Vector2(x, 500f), phase = phase });
            FrameLoop.Step();
        }

        /// <summary>
        /// A drag is one Began touch, ten Moved touches in equal steps and one Ended touch, one
        /// frame each. For example, 800 to 1200 moves 40 pixels a frame. The list is emptied at the
        /// end so no touch carries into later frames.
        /// </summary>
        private static void Drag(float from, float to)
        {
            Touch(from, TouchPhase.Began);
            for (int i = 1; i <= 10; i++)
            {
                Touch(from + (to - from) * i / 10f, TouchPhase.Moved);
            }
            Touch(to, TouchPhase.Ended);
            Input.touches.Clear();
        }

        [Fact]
        public void ScrollingTheMapByTouch()
        {
            ReturningPlayer(3);
            MenuScene menu = BootToMenu();
            Transform camera = menu.Camera.transform;
            float start = camera.position.x;

            // Dragging right moves the camera left by more than one unit by release. It keeps
            // gliding afterwards and settles within eight seconds, then stays put.
            Drag(800f, 1200f);
            float released = camera.position.x;
            Assert.True(released < start - 1f);
            FrameLoop.Run(1f);
            Assert.True(camera.position.x < released - 0.5f);
            FrameLoop.Run(8f);
            float rest = camera.position.x;
            FrameLoop.Run(1f);
            Assert.Equal(rest, camera.position.x, 3);

            // After this long leftward drag, the camera is back at level 3's position within five
            // seconds.
            Drag(1500f, 100f);
            FrameLoop.Run(5f);
            Assert.Equal(menu.MenuController.GetPositionCamera(3).x, camera.position.x, 3);

            // While a window is flagged open the drag is ignored and the camera stays at level 3.
            Constance.SomeWindowWasOpen = true;
            Drag(800f, 1200f);
            FrameLoop.Run(2f);
            Assert.Equal(menu.MenuController.GetPositionCamera(3).x, camera.position.x, 3);
        }

        [Fact]
        public void FarIntoTheMapADragIsNotPulledBack()
        {
            ReturningPlayer(60);
            MenuScene menu = BootToMenu();
            Transform camera = menu.Camera.transform;
            Assert.Equal(menu.MenuController.GetPositionCamera(60).x, camera.position.x, 3);

            // With level 60 last open, a rightward drag settles between x = 30 and one unit short
            // of level 60's position, and it stays there rather than returning.
            Drag(800f, 1200f);
            FrameLoop.Run(9f);
            float rest = camera.position.x;
            Assert.InRange(rest, 30f, menu.MenuController.GetPositionCamera(60).x - 1f);
            FrameLoop.Run(1f);
            Assert.Equal(rest, camera.position.x, 2);
        }

        [Fact]
        public void MenuSettingsSwitchSoundAndMusic()
        {
            ReturningPlayer(1);
            MenuScene menu = BootToMenu();
            AudioSource music = menu.Sound.GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            // The settings panel starts at zero height scale. The top panel's settings button
            // grows it and its sound button to full size within 1.6 s.
            Assert.Equal(0f, menu.Settings.transform.localScale.y);
            menu.TopPanel.GetComponentsInChildren<Button>().Single(b => b.name == "ButtonSettings").Click();
            FrameLoop.Run(1.6f);
            Assert.Equal(Vector3.one, menu.Settings.transform.localScale);
            Assert.Equal(Vector3.one, Wire.Get<Button>(menu.Settings, "_buttonSound").transform.localScale);

            // Turning both off clears both flags, stops the music and stores 0. The defaults
            // passed to GetInt are the opposite value, so a missing key would fail the check.
            Wire.Get<Button>(menu.Settings, "_buttonSound").Click();
            Wire.Get<Button>(menu.Settings, "_buttonMusic").Click();
            Assert.False(Constance.PlaySoundGame);
            Assert.False(Constance.PlayMusicGame);
            Assert.False(music.isPlaying);
            PlayerPrefs.Reload();
            Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("MUSIC", 1));

            // Music is turned back on before sound; both flags return to true and are stored as 1.
            Wire.Get<Button>(menu.Settings, "_buttonMusic").Click();
            Wire.Get<Button>(menu.Settings, "_buttonSound").Click();
            Assert.True(Constance.PlaySoundGame);
            Assert.True(Constance.PlayMusicGame);
            Assert.True(music.isPlaying);
            PlayerPrefs.Reload();
            Assert.Equal(1, PlayerPrefs.GetInt("SOUND", 0));
            Assert.Equal(1, PlayerPrefs.GetInt("MUSIC", 0));
        }

        /// <summary>
        /// Hides the menu first so that re-activating it happens after the new state is set. That
        /// state stores the previous level cleared with three stars and lastOpenLevel open, and
        /// sets the win flag and the current level to the one just won.
        /// </summary>
        private static MenuScene BackFromAWin(int lastOpenLevel)
        {
            MenuScene menu = Scenes.Menu;
            menu.Menu.SetActive(false);
            ProfilePlayer.UpdateLevelDate(lastOpenLevel - 1, 3, true, 4);
            ProfilePlayer.UpdateLevelDate(lastOpenLevel, 0, true, 0);
            ReturningPlayer(lastOpenLevel);
            Constance.Wins = true;
            Constance.GetCurrentLevelTrick = lastOpenLevel - 1;
            menu.Menu.SetActive(true);
            return menu;
        }

        [Fact]
        public void AfterAWinTheMapMovesToTheNewLevel()
        {
            ReturningPlayer(1);
            BootToMenu();
            // Returning from winning level 1 blocks scrolling while the camera travels. By 7.2 s
            // it is at level 2 with the current light on its marker, and half a second later the
            // level window opens for level 2 with the win flag cleared. No interstitial is
            // requested for this win.
            MenuScene menu = BackFromAWin(2);
            Assert.False(menu.Scroll.CanScroll);
            FrameLoop.Run(7.2f);
            Assert.Equal(menu.MenuController.GetPositionCamera(2).x, menu.Camera.transform.position.x, 3);
            Assert.True(Wire.Get<GameObject>(menu.Markers[1], "_currentLight").activeSelf);
            FrameLoop.Run(0.5f);
            Assert.True(menu.LevelWindow.gameObject.activeSelf);
            Assert.Equal(2, menu.TrickUI._currentLevel.NumberLevel);
            Assert.False(Constance.Wins);
            Assert.DoesNotContain("interst", Advertisement.ShowRequests);

            // The same return with level 6 as the new level requests the interstitial within one
            // frame.
            BackFromAWin(6);
            FrameLoop.Step();
            Assert.Contains("interst", Advertisement.ShowRequests);
        }

        [Fact]
        public void NoticeWindowsOpenAndClose()
        {
            ReturningPlayer(1);
            MenuScene menu = BootToMenu();
            // Logged checks whether any captured debug message contains the text.
            bool Logged(string text) => Debug.Messages.Any(m => m.Contains(text));

            // The window blocks scrolling while open. Before ads are initialized, its advertising
            // button closes it and logs the no-connection message, leaving the window flag set and
            // scrolling allowed again.
            menu.NoLifeToStartLevel.gameObject.SetActive(true);
            FrameLoop.Run(1f);
            Assert.False(menu.Scroll.CanScroll);
            Wire.Get<Button>(menu.NoLifeToStartLevel, "_buttonShowAdvertising").Click();
            FrameLoop.Run(1.5f);
            Assert.False(menu.NoLifeToStartLevel.gameObject.activeSelf);
            Assert.True(Logged("No_Internet_Connection_01.03"));
            Assert.True(Constance.SomeWindowWasOpen);
            Assert.True(menu.Scroll.CanScroll);

            // Once ads are initialized and a rewarded video is made ready as finished, the same
            // button logs the completed message and closes the window.
            Constance.SomeWindowWasOpen = false;
            Advertisement.Initialize("test");
            Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
            menu.NoLifeToStartLevel.gameObject.SetActive(true);
            FrameLoop.Run(1f);
            Wire.Get<Button>(menu.NoLifeToStartLevel, "_buttonShowAdvertising").Click();
            FrameLoop.Run(1.5f);
            Assert.True(Logged("View_Ads_Was_Completed_Good_01.03"));
            Assert.False(menu.NoLifeToStartLevel.gameObject.activeSelf);

            // The close button clears the open-window flag set just before.
            Constance.SomeWindowWasOpen = true;
            menu.NoLifeToStartLevel.gameObject.SetActive(true);
            FrameLoop.Run(1f);
            Wire.Get<Button>(menu.NoLifeToStartLevel, "_buttonClose").Click();
            FrameLoop.Run(1.5f);
            Assert.False(menu.NoLifeToStartLevel.gameObject.activeSelf);
            Assert.False(Constance.SomeWindowWasOpen);

            // Watching an ad from this window destroys it, which Unity's overloaded == reports as
            // null.
            menu.NoMoreLives.gameObject.SetActive(true);
            FrameLoop.Step();
            Wire.Get<Button>(menu.NoMoreLives, "_buttonWatchAdvertising").Click();
            FrameLoop.Run(1f);
            Assert.True(menu.NoMoreLives == null);

            Constance.SomeWindowWasOpen = false;
            // ShowWindow opens the no-internet window by name at once; its OK button closes it
            // within 2.5 s and clears the flag.
            menu.Windows.ShowWindow("NoInternetConnectionStartMenu");
            Assert.True(menu.NoInternet.gameObject.activeSelf);
            FrameLoop.Run(2f);
            Wire.Get<Button>(menu.NoInternet, "_buttonOk").Click();
            FrameLoop.Run(2.5f);
            Assert.False(menu.NoInternet.gameObject.activeSelf);
            Assert.False(Constance.SomeWindowWasOpen);

            // Each internet window opens with the flag set. WarningInternetTrickShot closes with
            // its OK button and the other with its close button, and each clears the flag.
            foreach (MonoBehaviour window in new MonoBehaviour[] { menu.CheckInternet, menu.InternetWarning })
            {
                Constance.SomeWindowWasOpen = true;
                window.gameObject.SetActive(true);
                FrameLoop.Run(1.5f);
                Wire.Get<Button>(window, window is WarningInternetTrickShot ? "_buttonOk" : "_buttonClose").Click();
                FrameLoop.Run(1.5f);
                Assert.False(window.gameObject.activeSelf);
                Assert.False(Constance.SomeWindowWasOpen);
            }
        }

        // What a decoration shows: its own and its parts' states, lamps and cars alike.
        private static string Look(MonoBehaviour decoration) => string.Join(",", decoration.GetComponentsInChildren<Transform>(true)
            .Select(t => $"{t.gameObject.activeSelf}{t.GetComponent<Animator>()?.enabled}{t.GetComponent<SpriteRenderer>()?.sprite?.name}"));

        [Fact]
        public void MapDecorationsLightUpWithProgress()
        {
            // With level 80 last open, all 22 LightLocation behaviours across the four locations
            // are running. Two of them show sprites picked for that progress.
            ReturningPlayer(80);
            MenuScene menu = BootToMenu();
            MonoBehaviour[] all = new MonoBehaviour[] { menu.Location1, menu.Location2, menu.Location3, menu.Location4 }
                .SelectMany(l => l.GetComponentsInChildren<MonoBehaviour>(true)).Where(m => m.GetType().Name.StartsWith("LightLocation")).ToArray();
            Assert.Equal(22, all.Length);
            Assert.All(all, d => Assert.True(d.isActiveAndEnabled));
            Assert.Equal("TrickLevelMap/AllBlock/night_02", menu.Location1.GetComponentInChildren<LightLocationOneUnderOne>().GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("TrickLevelMap/AllBlock/night_31", menu.Location4.GetComponentInChildren<LightLocationFourUnderFour>().GetComponent<SpriteRenderer>().sprite.name);
            // Each decoration's set starts with its first look and gains every new one seen at
            // quarter-second steps over 40 s; more than one entry means it changed.
            var looks = all.ToDictionary(d => d, d => new System.Collections.Generic.HashSet<string> { Look(d) });
            for (int i = 0; i < 160; i++)
            {
                FrameLoop.Run(0.25f);
                foreach (MonoBehaviour d in all)
                {
                    looks[d].Add(Look(d));
                }
            }
            // Every decoration with a timer switches; the arrow of the sixth one is simply on.
            Assert.All(all.Where(d => !(d is LightLocationOneUnderSix)), d => Assert.True(looks[d].Count > 1, d.GetType().Name));
            Assert.True(Wire.Get<GameObject>(menu.Location1.GetComponentInChildren<LightLocationOneUnderSix>(), "_arrow").activeSelf);

            // With level 30 last open, the decorations in locations three and four stay disabled
            // and look the same after 20 s, while location two's runs.
            ReturningPlayer(30);
            menu = BootToMenu();
            MonoBehaviour[] dark = menu.Location3.GetComponentsInChildren<MonoBehaviour>(true).Concat(menu.Location4.GetComponentsInChildren<MonoBehaviour>(true))
                .Where(m => m.GetType().Name.StartsWith("LightLocation")).ToArray();
            string[] before = dark.Select(Look).ToArray();
            FrameLoop.Run(20f);
            Assert.All(dark, d => Assert.False(d.isActiveAndEnabled));
            Assert.Equal(before, dark.Select(Look).ToArray());
            Assert.True(menu.Location2.GetComponentInChildren<LightLocationTwoUnderTwo>().isActiveAndEnabled);
        }

        [Fact]
        public void TheLoadingScreenCirclesPulseInTurn()
        {
            ReturningPlayer(1);
            MenuScene menu = BootToMenu();
            // The eight circles are taken from the preloader's _krug_1 to _krug_8 fields in order.
            SpriteRenderer[] circles = Enumerable.Range(1, 8).Select(i => Wire.Get<GameObject>(menu.Preloader, "_krug_" + i).GetComponent<SpriteRenderer>()).ToArray();
            var peaks = new float[8];
            var brightest = new float[8];
            menu.Preloader.gameObject.SetActive(true);
            float start = Time.time;
            // Over 300 frames, each circle's brightest alpha is kept. Its peak time is the first
            // time its scale reaches about 0.27; peaks stays 0 until then, so only the first peak
            // counts.
            for (int frame = 0; frame < 300; frame++)
            {
                FrameLoop.Step();
                for (int i = 0; i < 8; i++)
                {
                    brightest[i] = Mathf.Max(brightest[i], circles[i].color.a);
                    if (peaks[i] == 0f && circles[i].transform.localScale.x >= 0.2699f)
                    {
                        peaks[i] = Time.time - start;
                    }
                }
            }
            // Peaks fall 0.35 s apart: circle 0 between 0.8 and 0.9 s, circle 3 between 1.85 and
            // 1.95 s. By the end each circle has brightened above 0.35 and is back at scale 0.25
            // with alpha 30/255.
            for (int i = 0; i < 8; i++)
            {
                Assert.InRange(peaks[i], 0.8f + 0.35f * i, 0.9f + 0.35f * i);
                Assert.True(brightest[i] > 0.35f);
                Assert.Equal(0.25f, circles[i].transform.localScale.x, 3);
                Assert.Equal(30f / 255f, circles[i].color.a, 2);
            }
        }
    }
}
