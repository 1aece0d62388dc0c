using System.Linq;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Tests
{
    public class LaunchTests
    {
        [Fact]
        public void FirstLaunchWritesTheSaveDefaultsAndKeepsThemOnTheNextRun()
        {
            using var session = new GameSession();
            var prefs = session.Run("prefs Level CatSelected1 BaitQuantity0 TotalBait");
            Assert.Contains("Level = 1", prefs);
            Assert.Contains("CatSelected1 = 1", prefs);
            Assert.Contains("BaitQuantity0 = 10", prefs);
            Assert.Contains("TotalBait = 10", prefs);
            Assert.DoesNotContain("Exception", session.Log);
            session.Run("quit");
            session.Restart();
            Assert.Contains("Level = 1", session.Run("prefs Level"));
        }

        [Fact]
        public void SplashFadesToTheMainMenuWithCurrenciesAndTheTwoDailyNotifications()
        {
            NotificationService.Scheduled.Clear();
            using var session = new GameSession();
            Assert.Contains("mainMenu: inactive", session.Run("show mainMenu"));
            var shown = session.Run("wait 5", "show mainMenu", "show splash", "show quantity/0", "show quantity/1");
            Assert.Contains("mainMenu: active", shown);
            Assert.Contains("splash: inactive", shown);
            Assert.Equal(2, shown.Split("EasyFontTextMesh: \"0\"").Length - 1);
            // A second launch replaces the day's notifications instead of adding more.
            session.Run("quit");
            session.Restart();
            Assert.Equal(new[] { 12, 21 }, NotificationService.Scheduled.Select(n => n.FireDate.Hour).OrderBy(h => h));
            Assert.DoesNotContain("Exception", session.Log + session.Run("wait 5"));
        }
    }
}
