/*
 * Drives one game session per test through text commands and checks the player's level, the status
 * window's achievements, the daily task and the daily reward chests. Each test starts from a cloud
 * save restored at launch by `Restored`, with extra save keys appended to set up the case. The
 * test reads results back through the session's save values and shown texts. `NoErrorsFrom` is
 * called at the end, with the scripts the test touched, so that their own errors fail the test.
 */
using System;
using System.Globalization;
using Xunit;

namespace Tests
{
    public class ProgressTests
    {
        // A save past the tutorial, restored from the cloud at the first launch (500 coins, 20 gems).
        static GameSession Restored(string cloud = "")
        {
            // The extra keys go after the base ones, so a case can add keys such as Level,
            // DailyRewards or FirstDayCicle.
            return GameSession.Restored("coin_currency_ID=500\njewel_currency_ID=20\nTutorial=9\n" + cloud, 3);
        }

        [Fact]
        public void EnoughFishRaiseTheLevelByOneAndTheStatusShowsItsProgress()
        {
            // Level 2 with four fish towards the next level restores as level 3 with one fish
            // left, shown on the level button as "03".
            using var session = Restored("Level=2\nFishestoLevel=4\nDaysLogged=5\n");
            Assert.Contains("Level = 3", session.Run("prefs Level"));
            Assert.Equal(1, session.Number("FishestoLevel"));
            Assert.Contains("\"03\"", session.Run("show levelButton/1"));
            session.Run("tap levelButton", "wait 1");
            Assert.Contains("\"You are level 3\"", session.Run("show youAreLevelText"));
            Assert.Contains("\"Get 4 more fish to level up!\"", session.Run("show getMoreFishesText"));
            Assert.Contains("\"Fish collection: 0%\"", session.Run("show fishCollectionText"));
            // Five days logged against the first target of 3 can be collected. Collecting pays 2
            // gems (20 to 22) and moves the target to 7.
            Assert.Contains("\"5/3\"", session.Run("show daysLoggedIn/0/1"));
            session.Run("tap daysLoggedIn", "wait 1");
            Assert.Equal(22, session.Number("jewel_currency_ID"));
            Assert.Contains("\"5/7\"", session.Run("show daysLoggedIn/0/1"));
            // A second tap finds the button disabled and the gems stay at 22, so the achievement
            // pays once.
            Assert.Contains("no enabled collider", session.Run("tap daysLoggedIn"));
            Assert.Equal(22, session.Number("jewel_currency_ID"));
            session.Run("tap cancelStatus", "wait 1");
            Assert.Contains("statusWindow: inactive", session.Run("show statusWindow"));
            Assert.DoesNotContain("(disabled)", session.Run("show levelButton"));
            session.NoErrorsFrom("LevelButton|AchievementButton|AchievementScroll|CancelStatus");
        }

        [Fact]
        public void AnAchievementPaysNothingBeforeItsTargetAndTheLaterOnesPayCoins()
        {
            using var session = Restored("DaysLogged=2\nCatCollection=2\n");
            session.Run("tap levelButton", "wait 1");
            // Two days logged is still under the target of 3, so the button can't be tapped.
            Assert.Contains("no enabled collider", session.Run("tap daysLoggedIn"));
            session.Run("tap catsUnlocked", "wait 1");
            // 600 is 500 + 100: this achievement pays coins only, and the gems stay at 20.
            Assert.Equal(600, session.Number("coin_currency_ID"));
            Assert.Equal(20, session.Number("jewel_currency_ID"));
            Assert.Contains("\"2/3\"", session.Run("show catsUnlocked/0/1"));
            Assert.Equal("0", session.Pref("MasteryAchievement1"));
            session.NoErrorsFrom("LevelButton|AchievementButton");
        }

        [Fact]
        public void TheTaskShowsItsMissionAndTheAdSwapsItWithoutPaying()
        {
            using var session = Restored();
            int task = session.Number("ActualTask");
            int steps = int.Parse(session.Pref("Steps"));
            // A first task is one of four missions, and task - 1 indexes the per-task arrays
            // below.
            Assert.InRange(task, 1, 4);
            Assert.Contains(steps.ToString(), session.Run("show taskButton/1"));
            session.Run("tap taskButton", "wait 1");
            // The banner shows the task's target, for example task 2 gives "x100".
            Assert.Contains("\"x" + new[] { 50, 100, 30, 50 }[task - 1] + "\"", session.Run("show taskBanner/10"));
            Assert.Contains("\"New task\"", session.Run("show taskBanner/2"));
            session.Run("tap collectTask", "wait 1");
            // Fewer than four casts: a fish task (1, 2) turns into a bottle task (3, 4) and back.
            int swapped = session.Number("ActualTask");
            // A fish task (1 or 2) must become 3 or 4, and a bottle task must become 1 or 2.
            Assert.InRange(swapped, task <= 2 ? 3 : 1, task <= 2 ? 4 : 2);
            // The new task restarts at its full step count, for example task 3 needs 2 steps.
            Assert.Equal(new[] { 75, 150, 2, 3 }[swapped - 1], session.Number("Steps"));
            Assert.Contains(session.Number("Steps").ToString(), session.Run("show taskButton/1"));
            // The ad swap changes the task without paying, so the coins stay at the restored 500.
            Assert.Equal(500, session.Number("coin_currency_ID"));
            session.NoErrorsFrom("TaskButton|CollectWatchTask|CancelTask");
        }

        [Fact]
        public void ADoneTaskIsCollectedOnceForItsCoins()
        {
            using var session = Restored();
            // Two bottles picked up: the task's steps are done (the bottles belong to the idle pickups).
            session.Run("quit");
            EncryptedPlayerPrefs.SetInt("ActualTask", 3);
            EncryptedPlayerPrefs.SetInt("Steps", 0);
            UnityEngine.PlayerPrefs.Save();
            session.Restart();
            Assert.Contains("\"Task complete!\"", session.Run("show taskButton/1"));
            session.Run("tap taskButton", "wait 1");
            Assert.Contains("\"Collect\"", session.Run("show taskBanner/2"));
            session.Run("tap collectTask", "wait 1");
            // 530 is 500 + 30, the task's pay. Tapping collect again would find the window closed.
            Assert.Equal(530, session.Number("coin_currency_ID"));
            Assert.InRange(session.Number("ActualTask"), 1, 2);
            Assert.Contains("taskWindow: inactive", session.Run("show taskWindow"));
            // A new fish task (1 or 2) is dealt with its steps still to do.
            Assert.True(session.Number("Steps") > 0);
            session.NoErrorsFrom("TaskButton|CollectWatchTask|CancelTask");
        }

        [Fact]
        public void TheDailyChestPaysOnceADayAndTheAdChestHalfMore()
        {
            using var session = Restored();
            session.Run("tap dailyRewardsButton", "wait 1", "tap treasure2", "wait 1");
            // The ad chest: 20 to 29 coins on the first day, times 1.5.
            Assert.InRange(session.Number("coin_currency_ID"), 530, 543);
            Assert.Equal(1, session.Number("DailyRewards"));
            // After a claim the button is inactive, and a restart on the same day keeps it so with
            // the counter at 1.
            Assert.Contains("is inactive", session.Run("tap dailyRewardsButton"));
            session.Run("quit");
            session.Restart();
            Assert.Contains("is inactive", session.Run("tap dailyRewardsButton"));
            Assert.Equal(1, session.Number("DailyRewards"));
            session.NoErrorsFrom("DailyRewardsButton|TreasureButton");
        }

        [Fact]
        public void TheFifthDayPaysGemsTheVipChestIsLockedAndAMissedDayRestartsTheCycle()
        {
            // InvariantCulture keeps the date string readable whatever the machine's locale, and
            // four days back makes today the fifth day of the cycle.
            string day = DateTime.Now.Date.AddDays(-4).ToString(CultureInfo.InvariantCulture);
            using var session = Restored("DailyRewards=4\nFirstDayCicle=" + day + "\n");
            session.Run("tap dailyRewardsButton", "wait 1");
            // The VIP chest has no enabled collider, so it can't be claimed.
            Assert.Contains("no enabled collider", session.Run("tap treasure3"));
            session.Run("tap treasure1", "wait 1");
            // The fifth day pays 3 gems (20 to 23) and no coins, and the counter returns to 0 for
            // the next cycle.
            Assert.Equal(23, session.Number("jewel_currency_ID"));
            Assert.Equal(500, session.Number("coin_currency_ID"));
            Assert.Equal("0", session.Pref("DailyRewards"));

            // Two rewards claimed in a cycle that began four days ago means a day was missed. The
            // counter is reset at launch and the button stays inactive.
            using var missed = Restored("DailyRewards=2\nFirstDayCicle=" + day + "\n");
            Assert.Contains("is inactive", missed.Run("tap dailyRewardsButton"));
            Assert.Equal("0", missed.Pref("DailyRewards"));
            // Five rewards claimed: the sixth day of the cycle starts a new one.
            using var fifth = Restored("DailyRewards=5\nFirstDayCicle=" + DateTime.Now.Date.AddDays(-5).ToString(CultureInfo.InvariantCulture) + "\n");
            Assert.Contains("is inactive", fifth.Run("tap dailyRewardsButton"));
            Assert.Equal("0", fifth.Pref("DailyRewards"));
            // Only the first session's scripts are checked for errors, as it is the one that
            // claimed chests.
            session.NoErrorsFrom("DailyRewardsButton|TreasureButton");
        }
    }
}
