/*
 * Tests that boot the game and drive its map scene, each on the fresh persistent folder and reset
 * frame loop that GameTest sets up. A test seeds progress through ProfilePlayer before booting,
 * boots with Scenes.Boot or BootToMenu, and then advances simulated time with FrameLoop until the
 * state it checks has settled. The level window's widgets are private, so they are read by field
 * name through Wire.Get.
 */
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Boot and the map, through the scenes the example builds.</summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void BootCopiesTheDatabasesAndLoadsTheMenu()
        {
            // Both flags start opposite to what boot must leave, so the asserts on them below show
            // that boot itself reset them.
            Constance.Wins = true;
            Constance.FistStartGame = false;
            Scenes.Boot(DataFolder);
            StartLoadingScene boot = Scenes.StartLoading;
            Assert.True(boot.LoadingScreen.activeSelf);
            Assert.True(File.Exists(Path.Combine(DataFolder, Constance.NameDataBase)));
            Assert.True(File.Exists(Path.Combine(DataFolder, Constance.NameDataBaseTest)));
            Assert.False(Constance.Wins);
            Assert.True(Constance.FistStartGame);
            Assert.Equal("Start", Constance.GetGameMode);

            // The test fails unless the Menu scene is active within 5 s of simulated frames.
            Assert.True(FrameLoop.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 5f));
            Assert.Equal(1f, boot.Slider.value);
            Assert.True(boot.Loader == null);
            Assert.NotNull(Scenes.Menu.MenuController);
        }

        [Fact]
        public void TheIntroPansTheCameraAndOpensLevelOne()
        {
            // No progress is seeded here, so this is a first start: the intro window is open and
            // the first-start flag is already cleared.
            MenuScene menu = BootToMenu();
            Assert.True(Constance.SomeWindowWasOpen);
            Assert.False(ProfilePlayer.GetFirstStart);

            // The intro holds the open-window flag until it ends, within 10 s; by then the camera
            // has panned to x = -1.2, checked to three decimals.
            Assert.True(FrameLoop.RunUntil(() => !Constance.SomeWindowWasOpen, 10f));
            Assert.Equal(-1.2f, menu.Camera.transform.position.x, 3);
            Assert.True(FrameLoop.RunUntil(() => menu.LevelWindow.gameObject.activeSelf, 2f));
            FrameLoop.Run(1f);
            Assert.Equal("Level 1", Wire.Get<Text>(menu.LevelWindow, "_textNumberLevel").text);
        }

        [Fact]
        public void TappingAnOpenLevelShowsItsWindowAndALockedOneDoesNot()
        {
            // Last open level 1, and level 1 stored as open with 2 stars and a result of 5; level
            // 2 gets no row.
            ReturningPlayer(1);
            ProfilePlayer.UpdateLevelDate(1, 2, true, 5);
            MenuScene menu = BootToMenu();

            // Marker 1 is level 2, which is locked, so the tap leaves the window hidden.
            Tap(menu.Markers[1]);
            Assert.False(menu.LevelWindow.gameObject.activeSelf);

            Tap(menu.Markers[0]);
            Assert.True(menu.LevelWindow.gameObject.activeSelf);
            Assert.Equal("Level 1", Wire.Get<Text>(menu.LevelWindow, "_textNumberLevel").text);
            // Two stars show as star 2 on and star 3 off.
            Assert.True(Wire.Get<Image>(menu.LevelWindow, "_imageStar_2").gameObject.activeSelf);
            Assert.False(Wire.Get<Image>(menu.LevelWindow, "_imageStar_3").gameObject.activeSelf);
            Assert.True(Wire.Get<GameObject>(menu.LevelWindow, "_blockStrikeAllBalls").activeSelf);
            // The three-star count is 3, and the done count is the stored result of 5.
            Assert.Equal("3", Wire.Get<Text>(menu.LevelWindow, "_textCountStrikesThreeStar").text);
            Assert.Equal("5", Wire.Get<Text>(menu.LevelWindow, "_textCountStrikesDone").text);
            // The map cannot scroll while the window is up.
            Assert.False(menu.Scroll.CanScroll);

            // Level 2 has no stored row: it stays locked after the open level 1 was viewed.
            Wire.Get<Button>(menu.LevelWindow, "_buttonClose").Click();
            FrameLoop.Run(1f);
            // Level 2 is opened here through TrickUI directly, not by a tap.
            menu.TrickUI.OpenWindowLevelSelect(2);
            FrameLoop.Run(1f);
            Assert.False(menu.LevelWindow.gameObject.activeSelf);
        }

        [Fact]
        public void ClosingTheLevelWindowGivesTheMapBack()
        {
            // With the intro marked as seen, the open-window flag checked below can only come from
            // the level window.
            ReturningPlayer(1);
            MenuScene menu = BootToMenu();
            Tap(menu.Markers[0]);
            Assert.True(Constance.SomeWindowWasOpen);

            Wire.Get<Button>(menu.LevelWindow, "_buttonClose").Click();
            FrameLoop.Run(1f);
            Assert.False(menu.LevelWindow.gameObject.activeSelf);
            Assert.False(Constance.SomeWindowWasOpen);
            // Closing clears the flag and gives scrolling back.
            Assert.True(menu.Scroll.CanScroll);
        }
    }
}
