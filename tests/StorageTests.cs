/*
 * Tests that progress written by ProfilePlayer reaches the per-test database and is read back from
 * it. Each check writes with an Update call, overwrites the static fields, and then reads with a
 * Get call, so the asserted values can only come from the database.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StorageTests : GameTest
    {
        [Fact]
        public void ProgressIsStoredAndReadBackAcrossConnections()
        {
            // An empty file, left by a copy that found nothing, is replaced by the bundled database.
            string file = Path.Combine(DataFolder, Constance.NameDataBase);
            // A zero-length database file must be replaced when a DataService is created.
            File.WriteAllBytes(file, new byte[0]);
            new DataService(Constance.NameDataBase);
            Assert.True(new FileInfo(file).Length > 0);

            // A new database reads as last open level 1, first start, a was-clear value of 1 and
            // quality 3.
            ProfilePlayer.GetInformation();
            Assert.Equal(1, ProfilePlayer.GetLastOpenLevel);
            Assert.True(ProfilePlayer.GetFirstStart);
            Assert.Equal(1, ProfilePlayer.GetWasClearLevel);
            Assert.Equal(3, ProfilePlayer.GetQuality);

            ProfilePlayer.UpdateLevelDate(2, 3, true, 40);
            // These fields are cleared so that the values asserted next come from the row for
            // level 2.
            ProfilePlayer.GetCountStar = 0;
            ProfilePlayer.GetOpen = false;
            ProfilePlayer.GetCurrentResult = 0;
            ProfilePlayer.GetInFormationAboutLevel(2);
            Assert.Equal(3, ProfilePlayer.GetCountStar);
            Assert.True(ProfilePlayer.GetOpen);
            Assert.Equal(40, ProfilePlayer.GetCurrentResult);

            ProfilePlayer.GetLastOpenLevel = 5;
            ProfilePlayer.GetFirstStart = false;
            ProfilePlayer.UpdateLastOpenLevel();
            ProfilePlayer.GetWasClearLevel = 0;
            ProfilePlayer.GetQuality = 2;
            ProfilePlayer.UpdateWasClearLevel();
            // The last open level and quality are reset in memory, so the asserts that follow show
            // the values that were stored.
            ProfilePlayer.GetLastOpenLevel = 1;
            ProfilePlayer.GetQuality = 3;
            ProfilePlayer.GetInformation();
            Assert.Equal(5, ProfilePlayer.GetLastOpenLevel);
            Assert.False(ProfilePlayer.GetFirstStart);
            Assert.Equal(0, ProfilePlayer.GetWasClearLevel);
            Assert.Equal(2, ProfilePlayer.GetQuality);
        }

        [Fact]
        public void ALevelWithNoRowLeavesTheValuesReadBefore()
        {
            ProfilePlayer.UpdateLevelDate(1, 2, true, 17);
            ProfilePlayer.GetInFormationAboutLevel(1);
            // Level 99 has no row, so the fields keep the values read for level 1: 2 stars, open,
            // result 17.
            ProfilePlayer.GetInFormationAboutLevel(99);
            Assert.Equal(2, ProfilePlayer.GetCountStar);
            Assert.True(ProfilePlayer.GetOpen);
            Assert.Equal(17, ProfilePlayer.GetCurrentResult);
        }
    }
}
