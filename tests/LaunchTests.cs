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
    }
}
