/*
 * Drives the fishing loop through a game session on a restored save: a bite, the reel-in mini
 * game, escaping fish, selling, garbage catches, buying the second dock slot and idle pickups.
 * `StartReel` and `Taps` from `GameSession` bring a bite to the mini game and reel it in. The
 * assertions then read save values such as TotalCapture, FishNumbers, the line's lives and the
 * currencies. FishNumbers holds one character per fish, and '0' marks a fish not yet caught. Coin
 * payouts are random, so coin checks use the difference from the 500 saved coins as a range.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.GameSession;

namespace Tests
{
    public class ReelInTests
    {
        /// <summary>
        /// A bite whose capture index is -1, with a fixed past idle time, which the garbage test
        /// expects to be sold as garbage.
        /// </summary>
        const string GarbageBite = "PossibleCaptureFish1=-1\nPossibleLevelFish1=1\nIdleTime1=01/01/2020 00:00:00\n";

        static int Coins(GameSession session) => int.Parse(session.Pref("coin_currency_ID"));

        // The side the swipe arrow points to (the builder places arrow i at x = i).
        static int ArrowSide(GameSession session)
        {
            // Only the first digit after "position (" is read, the arrow's x, which gives a side
            // from 0 to 3 that indexes the swipe names. For example "position (2.00, …" gives 2,
            // "up".
            return int.Parse(Regex.Match(session.Run("show arrowMiniGame"), @"position \((\d)").Groups[1].Value);
        }

        [Fact]
        public void TappingTheCatWithABiteStartsTheMiniGameAndTapsReelTheFishIn()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            StartReel(session);
            Assert.Contains("  MiniGame1\n", session.Run("show miniGame1"));
            Assert.Contains("miniGameInterface: active", session.Run("show miniGameInterface"));
            // 59 of the 60 saved gems remain once the reel has started.
            Assert.Equal("59", session.Pref("jewel_currency_ID"));
            int fish = int.Parse(session.Pref("PossibleCaptureFish1"));
            // Two hundred taps are enough to bring the fish in. The fish's character in
            // FishNumbers must then be non-zero, and the bite key is removed.
            Taps(session, 200);
            Assert.Equal("1", session.Pref("TotalCapture"));
            Assert.NotEqual('0', session.Pref("FishNumbers")[fish]);
            Assert.Contains("is not set", session.Run("prefs PossibleCaptureFish1"));
            session.NoErrorsFrom("MiniGame1|CatsButton|MissedTapCat|ReadyButton|PayCountDown|CancelGear|FishEvents");
        }

        [Fact]
        public void AFishLeftUnreeledEscapesAndTheCatFallsInTheWater()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            StartReel(session);
            // The fish reaches the far side with the line whole: the cat is dragged in and splashes.
            session.Run("wait 4", "event cat Play DraggedFail", "wait 1");
            Assert.Contains("Lose=True", session.Run("show splashCat"));
            session.NoErrorsFrom("MiniGame1");
        }

        [Fact]
        public void AWideScreenGetsItsOwnBackgroundLayout()
        {
            // Screen.width is static and shared by every session, so the finally block puts back
            // 1920 even if an assertion fails.
            UnityEngine.Screen.width = 2220; // 2.055:1
            try
            {
                using var session = GameSession.Restored(Saved + NoFish, 1);
                StartReel(session);
                Assert.Contains("position (6.11, -0.84, 0.00)", session.Run("show BGMainMenu/1"));
            }
            finally
            {
                UnityEngine.Screen.width = 1920;
            }
        }

        [Fact]
        public void EachSideIsWonByItsOwnSwipeAndAWrongOneCostsAHeart()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            StartReel(session);
            var swipes = new[] { "left", "right", "up", "down" };
            var won = new bool[4];
            // The arrow's side is chosen each jump, so the loop keeps jumping until every side has
            // been won once, up to 60 tries.
            for (int i = 0; i < 60 && won.Contains(false); i++)
            {
                session.Run("event fish JumpStarted");
                int side = ArrowSide(session);
                session.Run("swipe " + swipes[side]);
                // A side counts as won only when the arrow takes this tint after the swipe.
                won[side] = session.Run("show arrowMiniGame").Contains("RGBA(0.000, 0.882, 0.835, 1.000)");
            }
            Assert.DoesNotContain(false, won);
            // Every swipe matched its arrow, so the line still has all 3 hearts.
            Assert.Equal("3", session.Pref("Slot1LineLife1"));
            session.Run("event fish JumpStarted");
            // Adding 1 mod 4 always picks another direction, for example side 3 (down) gets
            // "left", which costs one heart (3 to 2).
            session.Run("swipe " + swipes[(ArrowSide(session) + 1) % 4]);
            Assert.Equal("2", session.Pref("Slot1LineLife1"));
        }

        [Fact]
        public void MissedJumpsCostHeartsUntilTheLineBreaks()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            StartReel(session);
            // A jump that ends without a swipe costs a heart.
            session.Run("event fish JumpStarted", "event fish JumpEnded");
            Assert.Equal("2", session.Pref("Slot1LineLife1"));
            // Two more missed jumps take the line to 0 hearts. The wait lets the broken line end
            // the game, which unequips the line, removes the bite without counting a capture and
            // returns to the main menu.
            session.Run("event fish JumpStarted", "event fish JumpEnded", "event fish JumpStarted", "event fish JumpEnded", "wait 10");
            Assert.Equal("0", session.Pref("Slot1LineLife1"));
            Assert.Equal("0", session.Pref("SlotSelectedLine1"));
            Assert.Contains("is not set", session.Run("prefs PossibleCaptureFish1"));
            Assert.Contains("TotalCapture is not set", session.Run("prefs TotalCapture"));
            Assert.Contains("mainMenu: active", session.Run("show mainMenu"));
            Assert.Contains("miniGameInterface: inactive", session.Run("show miniGameInterface"));
        }

        [Fact]
        public void PauseResumeReleaseAndQuitOrNotDoWhatTheySay()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            StartReel(session);
            // Before pausing, the resume button is not live.
            Assert.Contains("does nothing", session.Run("tap resumeButton"));
            session.Run("tap pauseButton", "wait 1");
            Assert.Contains("BoxCollider2D\n", session.Run("show resumeButton"));
            // Paused: the fish neither flees nor comes closer.
            var fish = session.Run("show fish");
            Taps(session, 20);
            session.Run("wait 5");
            Assert.Equal(fish, session.Run("show fish"));
            session.Run("tap resumeButton", "wait 1");
            Assert.Contains("BoxCollider2D (disabled)", session.Run("show resumeButton"));
            // Escape and then release open the quit prompt, and "no" must leave the mini game
            // running with the prompt's yes disabled.
            session.Run("key escape", "wait 1", "tap releaseButton", "wait 1", "tap noQuitButton", "wait 1");
            Assert.Contains("BoxCollider2D (disabled)", session.Run("show yesQuitMiniGame"));
            Assert.Contains("miniGameInterface: active", session.Run("show miniGameInterface"));
            session.Run("tap releaseButton", "wait 1", "tap yesQuitMiniGame", "wait 3");
            Assert.Contains("mainMenu: active", session.Run("show mainMenu"));
            Assert.Contains("miniGameInterface: inactive", session.Run("show miniGameInterface"));
            Assert.Contains("is not set", session.Run("prefs PossibleCaptureFish1"));
            // Quitting releases the fish without costing the line a heart.
            Assert.Equal("3", session.Pref("Slot1LineLife1"));
        }

        [Fact]
        public void OkKeepsTheCaughtFishAndShareShowsTheSheet()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            StartReel(session);
            Taps(session, 200);
            session.Run("event cat Snapshot", "wait 2");
            Assert.Contains("Share: Look what I caught in CatFish!", session.Run("tap shareButton"));
            session.Run("tap okSellMiniGame", "wait 3");
            // A new fish pays between 35 and 124 coins over the saved 500, and it becomes the
            // single caught fish in FishNumbers.
            Assert.InRange(Coins(session) - 500, 35, 124);
            Assert.Equal("1", session.Pref("TotalCapture"));
            Assert.Single(session.Pref("FishNumbers"), c => c != '0');
            Assert.Contains("mainMenu: active", session.Run("show mainMenu"));
            session.NoErrorsFrom("OkSellButton|ShareButton|MissedTapCat");
        }

        [Fact]
        public void SellingAFishCaughtBeforePaysCoinsAndLeavesTheCollection()
        {
            // 111 characters of '3' mark every fish as caught, so any catch is a repeat that is
            // sold and leaves FishNumbers unchanged.
            var caught = new string('3', 111);
            using var session = GameSession.Restored(Saved + "FishNumbers=" + caught + "\n", 1);
            StartReel(session);
            Taps(session, 200);
            session.Run("event cat Snapshot", "wait 2", "tap okSellMiniGame", "wait 3");
            Assert.InRange(Coins(session) - 500, 35, 124);
            Assert.Equal(caught, session.Pref("FishNumbers"));
            // After the sale the first cat's button is live again for the next cast.
            Assert.Contains("BoxCollider2D\n", session.Run("show catButton1"));
        }

        [Fact]
        public void AfterASaleTheNextNewFishIsKeptNotSold()
        {
            // Every common fish caught before: the 20th cast's is sold; the 21st brings the first legendary fish, new, kept.
            // Only a kept catch opens the rate prompt (ShareApp 11 by then).
            var caught = "ShareApp=9\nFishNumbers=" + new string('3', 105) + new string('0', 6) + "\n";
            // Raising RodLaunches from 6 to 19 makes the next cast the 20th, and the 105 caught
            // and 6 uncaught fish make the later legendary fish the only new one.
            using var session = GameSession.Restored(Saved.Replace("RodLaunches=6", "RodLaunches=19") + caught, 1);
            // The 20th cast also opens the promo banner.
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 5", "tap cancelPromo", "wait 2", "tap paymentTag", "wait 1", "tap catButton1", "wait 4");
            Taps(session, 200);
            session.Run("event cat Snapshot", "wait 2", "tap okSellMiniGame", "wait 6");
            // The sold repeat catch leaves the rate prompt closed.
            Assert.Contains("rate: inactive", session.Run("show rate"));
            StartReel(session);
            // The legendary fish waits for the big pull, which is fired by hand here and needs
            // more taps, 350, to land.
            session.Run("event cat Play BigCatchPull", "wait 6");
            Taps(session, 350);
            session.Run("event cat FadeToBlack", "wait 5", "tap okSellMiniGame", "wait 3");
            // The kept legendary catch opens the rate prompt.
            Assert.Contains("rate: active", session.Run("show rate"));
        }

        [Fact]
        public void TheFirstLegendaryFishIsReeledInAfterTheBigPullPastTheBuoyAndKept()
        {
            // The 21st cast brings the first legendary fish, the climate's: the cat waits for its big pull, which the missing clip would play.
            using var session = GameSession.Restored(Saved.Replace("RodLaunches=6", "RodLaunches=20") + NoFish, 1);
            StartReel(session);
            Assert.Equal("1", session.Pref("FirstLegendary"));
            // The first legendary fish depends on the climate: index 104 plus ActualClimate, for
            // example climate 3 gives fish 107.
            int fish = 104 + session.Number("ActualClimate");
            Assert.Equal(fish, session.Number("PossibleCaptureFish1"));
            // The mini game is not shown until the big pull has played.
            Assert.Contains("miniGameInterface: inactive", session.Run("show miniGameInterface"));
            session.Run("event cat Play BigCatchPull", "wait 6");
            Taps(session, 100);
            // After 100 taps the fish has come past the buoy, which is shown. The remaining 250
            // taps finish the reel.
            Assert.Contains("buoy: active", session.Run("show buoy"));
            Taps(session, 250);
            session.Run("event cat FadeToBlack", "wait 5", "tap okSellMiniGame", "wait 3");
            // The fish is stored with '3' in its own place in FishNumbers. It pays 75 to 124
            // coins, more than a common fish's lower bound of 35.
            Assert.Equal('3', session.Pref("FishNumbers")[fish]);
            Assert.Equal("1", session.Pref("TotalCapture"));
            Assert.InRange(Coins(session) - 500, 75, 124);
            Assert.Contains("mainMenu: active", session.Run("show mainMenu"));
            session.NoErrorsFrom("MiniGame1|CatsButton|MissedTapCat|BuoyMiniGame|OkSellButton");
        }

        [Fact]
        public void AGarbageCatchIsSoldForCoins()
        {
            using var session = GameSession.Restored(Saved + NoFish + GarbageBite, 1);
            // Before the cat is tapped there is no garbage catch, so the sell button is inactive.
            Assert.Contains("is inactive", session.Run("tap sellGarbageButton"));
            session.Run("tap catButton1", "wait 4");
            Assert.Contains("Grow=True", session.Run("show garbageBanner"));
            session.Run("tap sellGarbageButton", "wait 1");
            // Selling pays 40 to 75 coins and clears the bite and its idle time, and the button
            // can't be tapped a second time.
            Assert.InRange(Coins(session) - 500, 40, 75);
            Assert.Contains("is not set", session.Run("prefs PossibleCaptureFish1"));
            Assert.Contains("is not set", session.Run("prefs IdleTime1"));
            Assert.Contains("no enabled collider", session.Run("tap sellGarbageButton"));
            session.NoErrorsFrom("SellGarbageButton|CatsButton");
        }

        [Fact]
        public void BuyingTheSecondSlotWith50GemsGivesItACat()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            session.Run("tap catButton2", "wait 1", "tap buySpotButton", "wait 1");
            Assert.Equal("1", session.Pref("ExtraSlot"));
            // The slot costs 50 gems: 60 - 50 leaves 10, and the new slot gets cat 2.
            Assert.Equal("10", session.Pref("jewel_currency_ID"));
            Assert.Equal("2", session.Pref("CatSelected2"));
            Assert.Contains("dockSlot2: active", session.Run("show dockSlot2"));
            Assert.Contains("spotBanners: inactive", session.Run("show spotBanners"));
            session.NoErrorsFrom("BuySpotButton|CancelSpot|CatConstructor|CatsButton");
        }

        [Fact]
        public void TooFewGemsForTheSlotOpenTheStoreAndTakeNothing()
        {
            // Forty gems are under the 50 needed, so buying opens the store instead. Neither the
            // gems nor the slot change, and the slot banner's cancel is disabled behind the store.
            using var session = GameSession.Restored(Saved.Replace("jewel_currency_ID=60", "jewel_currency_ID=40") + NoFish, 1);
            session.Run("tap catButton2", "wait 1", "tap buySpotButton", "wait 1");
            Assert.Contains("Grow=True", session.Run("show storeBanner"));
            Assert.Equal("40", session.Pref("jewel_currency_ID"));
            Assert.Equal("0", session.Pref("ExtraSlot"));
            Assert.Contains("no enabled collider", session.Run("tap cancelSpot"));
        }

        [Fact]
        public void ClosingTheSlotBannerTakesNothing()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            session.Run("tap catButton2", "wait 1", "tap cancelSpot", "wait 1");
            Assert.Contains("spotBanners: inactive", session.Run("show spotBanners"));
            Assert.Equal("60", session.Pref("jewel_currency_ID"));
            Assert.Equal("0", session.Pref("ExtraSlot"));
            // Cancelling gives the button for the second cat its collider back.
            Assert.Contains("BoxCollider2D\n", session.Run("show catButton2"));
            session.NoErrorsFrom("CancelSpot|CatsButton");
        }

        [Fact]
        public void TheIdleBottleAndEnvelopePayCoins()
        {
            using var session = GameSession.Restored(Saved + NoFish, 1);
            // The bottle is not out at launch and shows up after 21 seconds of waiting.
            Assert.Contains("is inactive", session.Run("tap bottleButton"));
            session.Run("wait 21", "tap bottleButton");
            // The bottle pays 15, 20 or 25 coins, and a second tap finds it gone.
            Assert.Contains(Coins(session) - 500, new[] { 15, 20, 25 });
            int coins = Coins(session);
            Assert.Contains("no enabled collider", session.Run("tap bottleButton"));
            session.Run("wait 40", "tap envelopeButton", "wait 1");
            // The envelope, out after 40 more seconds, pays exactly 65 coins.
            Assert.Equal(coins + 65, Coins(session));
            session.NoErrorsFrom("BottleButton|EnvelopeButton|ClimateLogic.ActivateIdle");
        }
    }
}
