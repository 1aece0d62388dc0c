/*
 * Drives the game's aquarium screens through a scripted session and checks what they show and
 * store. Each test starts from Aquarium, which seeds a save past the tutorial with three caught
 * fish and any extra integer prefs, then opens the aquarium. Commands such as tap, wait, drag and
 * key go through Run, and the text Run returns is checked directly or through Text and Active.
 * Most tests end with NoErrorsFrom, naming the scripts that test exercised.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class AquariumTests
    {
        // A save past the tutorial with fish 0 (three stars), fish 16 (two) and the legend 107 caught, in the aquarium.
        static GameSession Aquarium(params (string key, int value)[] prefs)
        {
            var session = GameSession.PastTutorial(() =>
            {
                // One character per fish, 111 in all, which is why the book's counter later reads
                // "3/111"; '0' marks an uncaught fish and any other digit its star count.
                var fish = new string('0', 111).ToCharArray();
                (fish[0], fish[16], fish[107]) = ('3', '2', '1');
                EncryptedPlayerPrefs.SetString("FishNumbers", new string(fish));
                foreach (var (key, value) in prefs)
                {
                    EncryptedPlayerPrefs.SetInt(key, value);
                }
            });
            session.Run("wait 5", "tap fishCollectorButton", "wait 1");
            return session;
        }

        /// <summary>
        /// The pattern is greedy and '.' stops at a line break, so it takes the first line with a
        /// quote, from its first quote to its last; output with no quote gives "", because a failed
        /// match's group value is empty.
        /// </summary>
        static string Text(GameSession session, string path) => Regex.Match(session.Run("show " + path), "\"(.*)\"").Groups[1].Value;

        /// <summary>
        /// A plain substring test, so it checks only that the mark appears somewhere in the output.
        /// </summary>
        static bool Active(GameSession session, string path) => session.Run("show " + path).Contains(": active");

        [Fact]
        public void OpeningTheAquariumFillsTheTankWithTheCaughtFishAndHomeReturnsToTheMenu()
        {
            using var session = Aquarium();
            Assert.False(Active(session, "mainMenu"));
            Assert.Contains("sprite fish00", session.Run("show aquariumFishesParent/0/0/0/Body"));
            Assert.Contains("sprite fish160", session.Run("show aquariumFishesParent/1/0/0/Body"));
            // Only three fish are caught, so the third tank slot stays off, while slot 107 is on
            // for the caught legend.
            Assert.False(Active(session, "aquariumFishesParent/2"));
            Assert.True(Active(session, "aquariumFishesParent/107"));
            int money = session.Number("coin_currency_ID") + session.Number("jewel_currency_ID");
            // The sum of coins and jewels is watched because a paying tap may give either; the
            // loop stops at the first change, so the assert after it requires exactly one unit
            // more, not a larger jump.
            for (int tap = 0; tap < 300 && session.Number("coin_currency_ID") + session.Number("jewel_currency_ID") == money; tap++)
            {
                session.Run("tap aquariumFishesParent/0");
            }
            Assert.Equal(money + 1, session.Number("coin_currency_ID") + session.Number("jewel_currency_ID"));
            // A 3:2 screen, which no swimming bounds list: each fish stays where it swims instead of jumping to the middle.
            UnityEngine.Screen.height = 1280;
            // Screen.height is static and shared by every session, so finally puts back 1080 even
            // if the assert fails.
            try
            {
                // The wait lets the fish move first; a fish jumping to the middle would show an x
                // of 0.00.
                Assert.DoesNotContain("position (0.00,", session.Run("wait 1", "show aquariumFishesParent/0"));
            }
            finally
            {
                UnityEngine.Screen.height = 1080;
            }
            session.Run("tap homeButton", "wait 1");
            Assert.True(Active(session, "mainMenu"));
            Assert.False(Active(session, "aquarium"));
            session.NoErrorsFrom("FishCollectorButton|GameLogic.FillAquarium|FishBehaviour|HomeAquariumButton");
        }

        [Fact]
        public void TheNewFishMarkGoesOnceTheAquariumIsSeenAndTheBackKeyLeavesOnlyWhenNoBookIsOpen()
        {
            using var session = Aquarium(("NewFish", 1));
            // Opening the aquarium has already cleared the mark that the seed set to 1.
            Assert.Contains("NewFish = 0", session.Run("prefs NewFish"));
            // The first escape only closes the open book; the aquarium stays until the second
            // escape below.
            session.Run("tap fishInventory", "wait 1", "key escape", "wait 1");
            Assert.False(Active(session, "fishCollectionFrame"));
            Assert.True(Active(session, "aquarium"));
            session.Run("key escape", "wait 1");
            Assert.True(Active(session, "mainMenu"));
            Assert.False(Active(session, "newFishIcon"));
        }

        [Fact]
        public void TheCollectionBookShowsCaughtFishAndOpensTheirDescription()
        {
            using var session = Aquarium();
            session.Run("tap fishInventory", "wait 1");
            Assert.Equal("3/111", Text(session, "counterText"));
            // Full white marks a caught fish's slot, and the black tint checked next marks an
            // uncaught one.
            Assert.Contains("1.000, 1.000, 1.000, 1.000", session.Run("show fishButton0/4"));
            Assert.Contains("RGBA(0.000, 0.000, 0.000", session.Run("show fishButton1Puppet0"));
            session.Run("tap arrowFishRight");
            Assert.True(Active(session, "fishButton1Puppet1"));
            Assert.Contains("1.000, 1.000, 1.000, 1.000", session.Run("show fishButton1/3"));
            // An alpha of 0.300 is the dimmed look and 1.000 the lit one.
            Assert.Contains("1.000, 1.000, 1.000, 0.300", session.Run("show fishButton1/4"));
            session.Run("tap arrowFishLeft", "tap fishButton0", "wait 1");
            Assert.Equal("FishName0", Text(session, "nameFish"));
            Assert.Contains("1.000, 1.000, 1.000, 1.000", session.Run("show descriptionStars/2"));
            session.Run("tap cancelFishDescription", "wait 1");
            Assert.False(Active(session, "fishDescriptionFrame"));
            Assert.True(Active(session, "fishButton0Puppet0"));
            session.Run("tap cancelFishCollection", "wait 1");
            Assert.False(Active(session, "fishCollectionFrame"));
            session.NoErrorsFrom("FishInventory|ArrowsFishCollection|FishButton|CancelFishDescription|CancelFishCollection");
        }

        [Fact]
        public void TheBookOpensNoDescriptionOfAnUncaughtFishAndItsArrowsStepThroughTheCaughtOnesOnly()
        {
            using var session = Aquarium();
            session.Run("tap fishInventory", "wait 1", "tap fishButton1", "wait 1");
            Assert.False(Active(session, "fishDescriptionFrame"));
            // This output means the tap met a disabled arrow: the book starts on its first page,
            // so there is nothing to its left.
            Assert.Contains("has no enabled collider", session.Run("tap arrowFishLeft"));
            session.Run("tap fishButton0", "wait 1");
            Assert.Contains("has no enabled collider", session.Run("tap arrowDescriptionLeft"));
            // Right steps from fish 0 to fish 16 and then to the legend, skipping every uncaught
            // fish; after the last one, the right arrow is off.
            session.Run("tap arrowDescriptionRight");
            Assert.Equal("FishName16", Text(session, "nameFish"));
            Assert.Contains("1.000, 1.000, 1.000, 0.300", session.Run("show descriptionStars/2"));
            session.Run("tap arrowDescriptionRight");
            Assert.Equal("LegendName2", Text(session, "nameFish"));
            Assert.Contains("has no enabled collider", session.Run("tap arrowDescriptionRight"));
            session.Run("key escape", "wait 1");
            Assert.False(Active(session, "fishDescriptionFrame"));
            Assert.True(Active(session, "legendaryFishesButtons"));
            Assert.Contains("RGBA(1.000, 1.000, 1.000", session.Run("show LegButton2Puppet0"));
            Assert.Contains("RGBA(0.000, 0.000, 0.000", session.Run("show LegButton1Puppet0"));
            session.NoErrorsFrom("ArrowsFishDescription|CancelFishDescription|ArrowsFishCollection");
        }

        [Fact]
        public void ThePiranhaGameScoresEndsWhenOneReachesTheWormAndPaysATenthOfTheScore()
        {
            using var session = Aquarium();
            session.Run("tap miniGames", "wait 1");
            Assert.Equal("0", Text(session, "bestScore"));
            session.Run("tap playMiniGames", "wait 1");
            Assert.False(Active(session, "aquarium"));
            int coins = session.Number("coin_currency_ID");
            // Runs at most 60 rounds and stops once the score reaches 10. Each round taps each of
            // ten piranhas until a tap reports "does nothing", up to three taps each.
            for (int round = 0; round < 60 && int.Parse(Text(session, "scoreNumber")) < 10; round++)
            {
                session.Run("wait 0.5");
                for (int i = 0; i < 10; i++)
                {
                    for (int tap = 0; tap < 3 && !session.Run("tap Piranha" + i).Contains("does nothing"); tap++)
                    {
                    }
                }
            }
            Assert.False(Active(session, "endComponents"));
            // No more taps are made, so within 15 seconds a piranha reaches the worm and the end
            // screen opens.
            session.Run("wait 15");
            Assert.True(Active(session, "endComponents"));
            int score = int.Parse(Text(session, "endScore"));
            Assert.True(score >= 10);
            Assert.Equal(score, session.Number("MaxScore1"));
            // Golden piranhas pay a coin each besides.
            Assert.InRange(session.Number("coin_currency_ID") - coins, score / 10, score / 10 + score);
            session.NoErrorsFrom("MiniGames|PlayMiniGames|AquariumGameLogic|FishGameAquarium|ParticlesAquarium");
        }

        [Fact]
        public void AGameWithoutAHitPaysNothingKeepsTheBestScoreAndRetryShareAndHomeWork()
        {
            // With no taps the score stays 0, so the seeded best of 50 and the 7 coins must both
            // survive unchanged.
            using var session = Aquarium(("MaxScore1", 50), ("coin_currency_ID", 7));
            session.Run("tap miniGames", "wait 1");
            Assert.Equal("50", Text(session, "bestScore"));
            session.Run("tap playMiniGames", "wait 20");
            Assert.Equal("0", Text(session, "endScore"));
            Assert.Equal(50, session.Number("MaxScore1"));
            Assert.Equal(7, session.Number("coin_currency_ID"));
            Assert.Contains("Share: ", session.Run("tap shareMiniGames", "wait 1"));
            session.Run("tap retryMiniGames", "wait 1");
            Assert.False(Active(session, "endComponents"));
            Assert.True(Active(session, "Worm"));
            session.Run("wait 4", "tap homeMiniGame", "wait 1");
            Assert.False(Active(session, "miniGameAquarium"));
            Assert.True(Active(session, "aquarium"));
            // Tapping a tank fish still works after the mini game, so the aquarium's input is live
            // again.
            Assert.DoesNotContain("does nothing", session.Run("tap aquariumFishesParent/0"));
            session.NoErrorsFrom("RetryMiniGames|HomeMiniGameAquarium|ShareMiniGames|AquariumGameLogic");
        }

        [Fact]
        public void DragsMoveTheTankAndTheStatusListAndStopAtTheirEnds()
        {
            using var session = Aquarium();
            void Drags(string path, string end)
            {
                // The first drag must move the view off the origin; ten more reach the clamped
                // end, and eleven drags down return it exactly to 0, so both ends must clamp.
                session.Run("drag up", "wait 1");
                Assert.DoesNotContain("position (0.00, 0.00,", session.Run("show " + path));
                session.Run(Enumerable.Repeat("drag up", 10).ToArray());
                Assert.Contains($"position (0.00, {end}, ", session.Run("show " + path));
                session.Run(Enumerable.Repeat("drag down", 11).ToArray());
                Assert.Contains("position (0.00, 0.00, ", session.Run("show " + path));
            }
            Drags("bGAquarium", "29.25");
            session.Run("tap homeButton", "wait 1", "tap levelButton", "wait 1");
            Drags("scrollStatus", "15.00");
        }

        [Fact]
        public void ClosingTheMiniGamesBannerGivesTheAquariumItsButtonsBack()
        {
            using var session = Aquarium();
            session.Run("tap miniGames", "wait 1");
            // While the banner is open, the book button's collider is off, so the tap is refused.
            Assert.Contains("has no enabled collider", session.Run("tap fishInventory"));
            session.Run("tap cancelMiniGames", "wait 1");
            session.Run("tap fishInventory", "wait 1");
            Assert.True(Active(session, "fishCollectionFrame"));
            session.NoErrorsFrom("CancelMiniGames|MiniGames");
        }
    }
}
