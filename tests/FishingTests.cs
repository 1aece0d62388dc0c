/*
 * Tests of the fishing screen that drive a GameSession with text commands ("tap", "wait", "show",
 * "prefs") and check both the scene's printed state and the saved values. Each test starts from a
 * save past the tutorial, with chosen values written into it before the second launch. The tests
 * then open a cat's gear, buy items, cast with Ready and watch the countdown balloon until the
 * fish pulls. Timer turns the balloon's countdown text into seconds so that waits can be compared
 * with how far the countdown moved.
 */
using System;
using System.Globalization;
using System.Linq;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own session and disposes it through using, so no save folder is shared
    /// between tests.
    /// </summary>
    public class FishingTests
    {
        // A save past the tutorial (the game's own test helper), with these saved values on top.
        static GameSession PastTutorial(params (string key, int value)[] prefs)
        {
            // The callback runs after the first launch has quit and before PlayerPrefs.Save and
            // Restart, so these values are in the save the second launch reads.
            var session = GameSession.PastTutorial(() =>
            {
                foreach (var (key, value) in prefs)
                {
                    EncryptedPlayerPrefs.SetInt(key, value);
                }
            });
            // This runs on top of Restart's own 4.5 s wait.
            session.Run("wait 5");
            return session;
        }

        // The seconds a timer balloon's countdown shows ("9" or "01:20"); it shows on every cast.
        static int Timer(GameSession session)
        {
            // The active check comes first, so a hidden balloon fails here instead of failing in
            // the parse below.
            var shown = session.Run("show timerBallon/0/0");
            Assert.Contains("timerBallon/0/0: active", shown);
            // Index 1 is the text between the first pair of quotes in the show output.
            var text = shown.Split('"')[1];
            // Each colon part shifts the total up by 60: "01:20" gives 0*60+1 = 1, then 1*60+20 =
            // 80; "9" gives 9.
            return text.Split(':').Aggregate(0, (total, part) => total * 60 + int.Parse(part));
        }

        [Fact]
        public void GearBannerEquipsRodLineAndBaitAndShowsWhatALockedItemNeeds()
        {
            // The saved bait starts at -1 and rod and line at 0, so each assertion below proves a
            // tap changed the value. Rod and line component 0 save as 1, while bait component 0
            // saves as 0.
            using var session = PastTutorial(("SlotSelectedRod1", 0), ("SlotSelectedLine1", 0), ("SelectedBait1", -1));
            session.Run("tap catButton1", "wait 1");
            Assert.Contains("gearBanner: active", session.Run("show gearBanner"));
            session.Run("tap rodButton", "tap rodComponents/0", "tap fishingLineButton", "tap linesComponents/0", "tap baitButton", "tap baitsComponets/0");
            Assert.Equal("SlotSelectedRod1 = 1\nSlotSelectedLine1 = 1\nSelectedBait1 = 0", session.Run("prefs SlotSelectedRod1 SlotSelectedLine1 SelectedBait1").Trim());

            // No Level is set here, so rod component 1 stays locked and its description gives the
            // unlock level instead of a price.
            session.Run("tap rodButton", "tap rodComponents/1", "wait 1");
            Assert.Contains("\"Reach level 5 to unlock it!\"", session.Run("show descriptionText"));
            session.Run("tap confirmButton", "wait 1");
            Assert.Contains("inactive", session.Run("show descriptionGearBanner"));
            session.Run("tap cancelGear", "wait 1");
            Assert.Contains("gearBannerParent: inactive", session.Run("show gearBannerParent"));
            Assert.Contains("2 catPuppet [", session.Run("ls catSlot"));
        }

        [Fact]
        public void CoinsBuyARodALineAndABaitPackAndGemsBuyACat()
        {
            // Level 5 unlocks the second items. Component 1 saves under the key ending in 2
            // (Slot1Rod2, SelectedRod 2). The totals show the rod, line and bait pack cost 1500
            // coins together (2000 to 500) and cat 3 costs 50 gems (100 to 50).
            using var session = PastTutorial(("Level", 5), ("coin_currency_ID", 2000), ("jewel_currency_ID", 100));
            session.Run("tap catButton1", "wait 1");
            session.Run("tap rodButton", "tap rodComponents/1", "wait 1", "tap confirmButton", "wait 1");
            session.Run("tap fishingLineButton", "tap linesComponents/1", "wait 1", "tap confirmButton", "wait 1");
            session.Run("tap baitButton", "tap baitsComponets/1", "wait 1", "tap confirmButton", "wait 1");
            session.Run("tap catTab", "tap catCharacter3", "wait 1", "tap confirmButton", "wait 1");
            Assert.Equal(string.Join("\n", "coin_currency_ID = 500", "jewel_currency_ID = 50", "Slot1Rod2 = 1", "SlotSelectedRod1 = 2",
                "Slot1Line2 = 1", "SlotSelectedLine1 = 2", "BaitQuantity1 = 10", "SelectedBait1 = 1", "CatCharacter2 = 1", "CatSelected1 = 2"),
                session.Run("prefs coin_currency_ID jewel_currency_ID Slot1Rod2 SlotSelectedRod1 Slot1Line2 SlotSelectedLine1 BaitQuantity1 SelectedBait1 CatCharacter2 CatSelected1").Trim());
            // The description banner is closed after the last purchase is confirmed.
            Assert.Contains("inactive", session.Run("show descriptionGearBanner"));
        }

        [Theory]
        [InlineData("rodButton", "rodComponents/1", "Slot1Rod2 = 0")]
        [InlineData("fishingLineButton", "linesComponents/1", "Slot1Line2 = 0")]
        [InlineData("baitButton", "baitsComponets/1", "BaitQuantity1 = 0")]
        [InlineData("catTab", "catCharacter3", "CatCharacter2 = 0")]
        public void TooLittleMoneyOpensTheStoreAndTakesNothing(string tab, string item, string owned)
        {
            // 40 coins and 10 gems are below every item's price in this theory. The assertion
            // shows that neither currency moves and the item stays at 0.
            using var session = PastTutorial(("Level", 5), ("coin_currency_ID", 40), ("jewel_currency_ID", 10));
            session.Run("tap catButton1", "wait 1", "tap " + tab, "tap " + item, "wait 1", "tap confirmButton", "wait 1");
            Assert.Contains("Grow=True", session.Run("show storeBanner"));
            // owned.Split(' ')[0] takes the key, such as "Slot1Rod2" from "Slot1Rod2 = 0", so
            // prefs prints exactly the three lines expected.
            Assert.Equal(string.Join("\n", "coin_currency_ID = 40", "jewel_currency_ID = 10", owned),
                session.Run("prefs coin_currency_ID jewel_currency_ID " + owned.Split(' ')[0]).Trim());
            // Closing the store gives the description its buttons back.
            session.Run("tap cancelStore", "wait 1", "tap cancelDescription", "wait 1");
            Assert.Contains("descriptionGearBanner: inactive", session.Run("show descriptionGearBanner"));
        }

        [Fact]
        public void ReadyUsesABaitPicksTheCatchAndTheCatGetsABiteWhenTheTimerRunsOut()
        {
            // One cast takes one bait from the selected pack 0 (3 to 2) and counts the launch in
            // total and for cat 1.
            using var session = PastTutorial(("BaitQuantity0", 3));
            var output = session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 1");
            Assert.Equal("BaitQuantity0 = 2\nRodLaunches = 1\nRodLaunchCat1 = 1", session.Run("prefs BaitQuantity0 RodLaunches RodLaunchCat1").Trim());
            int fish = int.Parse(session.Pref("PossibleCaptureFish1"));
            // The chosen catch is saved as an index, which must fall within 0 to 104.
            Assert.InRange(fish, 0, 104);
            var id = session.Pref("notif1");
            // Single requires exactly one scheduled notification with the ID saved under notif1.
            var notification = NotificationService.Scheduled.Single(n => n.ID == id);
            Assert.StartsWith("A fish is on the line!", notification.AlertBody);
            Assert.InRange((notification.FireDate - DateTime.Now).TotalSeconds, 10, 16);

            session.Run("wait 5");
            // One second after Ready plus these five, a countdown that fires 10 to 16 s out reads
            // about 11 to 13 s.
            Assert.InRange(Timer(session), 11, 13);
            Assert.DoesNotContain("Pulling=True", session.Run("show fish"));
            // The outputs are added together so the exception check below covers both runs.
            output += session.Run("wait 15");
            Assert.Contains("Pulling=True", session.Run("show fish"));
            Assert.Contains("Grow=False", session.Run("show timerBallon"));
            Assert.DoesNotContain("Exception", output);
        }

        // Cat 2's gear opened first after launch: Ready checks cat 2's empty bait, not cat 1's.
        [Fact]
        public void ReadyStaysOffWithoutBait()
        {
            // SelectedBait2 is 2, but no BaitQuantity2 is written, and prefs reads it back as 0.
            using var session = PastTutorial(("ExtraSlot", 1), ("SlotSelectedRod2", 1), ("SlotSelectedLine2", 1), ("SelectedBait2", 2));
            session.Run("tap catButton2", "wait 1");
            // The missing collider means Ready takes no tap, so no launch is counted.
            Assert.Contains("has no enabled collider", session.Run("tap readyButton"));
            Assert.Equal("RodLaunches = 0\nBaitQuantity2 = 0", session.Run("prefs RodLaunches BaitQuantity2").Trim());
        }

        [Theory]
        [InlineData(2, "foodFishBanner", "cancelFoodFish")]
        [InlineData(4, "rememberBanner", "cancelRemember")]
        [InlineData(5, "instantCatchBanner", "claimCatch")]
        public void TheThirdFifthAndSixthCastShowATip(int launches, string banner, string close)
        {
            // With 2, 4 or 5 launches saved, this Ready is the third, fifth or sixth cast.
            using var session = PastTutorial(("RodLaunches", launches));
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 1");
            Assert.Contains("Grow=True", session.Run("show " + banner));
            // While the tip is open, the other cat's button takes no tap. After the close it takes
            // taps again.
            Assert.Contains("has no enabled collider", session.Run("tap catButton2"));
            session.Run("tap " + close, "wait 1");
            Assert.Contains(banner + ": inactive parent", session.Run("show " + banner));
            Assert.DoesNotContain("has no enabled collider", session.Run("tap catButton2"));
        }

        [Fact]
        public void ATipIsShownOnlyOnce()
        {
            // With two launches this is the third cast, which would show the food tip, but
            // ShowFoodBanner is already 1.
            using var session = PastTutorial(("RodLaunches", 2), ("ShowFoodBanner", 1));
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 1");
            Assert.Contains("foodFishBanner: inactive parent", session.Run("show foodFishBanner"));
        }

        [Theory]
        [InlineData(6, 5, 4)]
        [InlineData(7, 5, 5)]
        // The payment tag shows from the 7th cast on (the 6th brings the tip about it); every third cast it offers an ad.
        public void PayingAGemOrWatchingTheAdEndsTheWait(int launches, int gems, int gemsAfter)
        {
            // Launches 6 makes this the seventh cast, and 7 makes it the eighth. The tag charges
            // one gem on the seventh (5 to 4) but leaves 5 on the eighth.
            using var session = PastTutorial(("RodLaunches", launches), ("jewel_currency_ID", gems));
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 5");
            Assert.DoesNotContain("Pulling=True", session.Run("show fish"));
            session.Run("tap paymentTag", "wait 1");
            Assert.Contains("Pulling=True", session.Run("show fish"));
            Assert.Equal(gemsAfter.ToString(), session.Pref("jewel_currency_ID"));
        }

        [Fact]
        public void WithoutGemsPayingOpensTheStoreAndTheCatKeepsWaiting()
        {
            // With six launches saved the tag is shown, and with zero gems a tap on it cannot pay.
            using var session = PastTutorial(("RodLaunches", 6), ("jewel_currency_ID", 0));
            // Before the balloon has grown (4 s) the tag takes no tap.
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 1");
            Assert.Contains("has no enabled collider", session.Run("tap paymentTag"));
            // Five seconds after Ready the tag takes the tap, but with no gems it opens the store
            // and the wait goes on.
            session.Run("wait 4", "tap paymentTag", "wait 1");
            Assert.Contains("Grow=True", session.Run("show storeBanner"));
            Assert.DoesNotContain("Pulling=True", session.Run("show fish"));
            Assert.Equal("0", session.Pref("jewel_currency_ID"));
        }

        [Fact]
        public void ATapOnTheWaterTakesASecondOffAWaitingCat()
        {
            // Three saved launches make this the fourth cast, which shows neither a tip nor the
            // payment tag.
            using var session = PastTutorial(("RodLaunches", 3));
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 5");
            // IdleTime1 is saved as a date text in the invariant culture.
            var before = DateTime.Parse(session.Pref("IdleTime1"), CultureInfo.InvariantCulture);
            session.Run("tap");
            var after = DateTime.Parse(session.Pref("IdleTime1"), CultureInfo.InvariantCulture);
            // The bare tap hits no button and moves the cat's saved time one second earlier
            // (before − after = 1 s).
            Assert.Equal(TimeSpan.FromSeconds(1), before - after);
        }

        [Fact]
        public void CatnipRunsTheTimersTwiceAsFastForElevenSeconds()
        {
            using var session = PastTutorial(("RodLaunches", 6));
            // The catnip button is checked 42 s after Ready, and the countdown is still running
            // then.
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 41");
            Assert.Contains("catnipButton: active", session.Run("show catnipButton"));
            int start = Timer(session);
            session.Run("tap catnipButton", "wait 4");
            // At double speed, 4 s of waiting moves the countdown by about 8 s. The range allows
            // for one second of rounding in the shown text.
            Assert.InRange(start - Timer(session), 8, 10);
            session.Run("wait 8");
            start = Timer(session);
            session.Run("wait 4");
            // Twelve seconds after the tap, past the eleven of catnip, 4 s of waiting moves the
            // countdown by about 4 s again.
            Assert.InRange(start - Timer(session), 3, 5);
        }
    }
}
