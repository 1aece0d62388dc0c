using System.Linq;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test builds its own GameSession and drives the game through text commands; a session is
    /// disposed at the end of its test.
    /// </summary>
    public class LaunchTests
    {
        [Fact]
        public void FirstLaunchWritesTheSaveDefaultsAndKeepsThemOnTheNextRun()
        {
            using var session = new GameSession();
            // A new save gets these values on its first launch: level 1, cat 1 in slot 1, and 10
            // of bait 0 counted in TotalBait.
            var prefs = session.Run("prefs Level CatSelected1 BaitQuantity0 TotalBait");
            Assert.Contains("Level = 1", prefs);
            Assert.Contains("CatSelected1 = 1", prefs);
            Assert.Contains("BaitQuantity0 = 10", prefs);
            Assert.Contains("TotalBait = 10", prefs);
            // Logged exceptions are checked as text, so an error that the game only logs still
            // fails the test.
            Assert.DoesNotContain("Exception", session.Log);
            session.Run("quit");
            // Restart relaunches on the same save, so this proves the defaults are not written
            // again over the stored level.
            session.Restart();
            Assert.Contains("Level = 1", session.Run("prefs Level"));
        }

        [Fact]
        public void TheStartProgramRunsThePromptTimeWithoutWaitingItAgainAndTakesABadWaitAsUnknown()
        {
            using var session = new GameSession();
            // This builds the game directly on the session's save and cloud files.
            var game = new Play.Game(session.SaveFile, session.CloudFile, true);
            game.Start();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Catching up three seconds must not sleep in real time; the two-second bound leaves
            // room on a slow machine.
            game.CatchUp(3);
            Assert.True(clock.Elapsed.TotalSeconds < 2);
            // A wait that is not a number is treated as an unknown command and answered with the
            // command list.
            Assert.StartsWith("commands:", game.Run("wait abc"));
        }

        [Fact]
        public void ASavedValueEditedOutsideTheGameReadsAsNotSet()
        {
            using var session = new GameSession();
            // Quitting saves the prefs, so the edited value below replaces a value that was really
            // written.
            session.Run("event modifyPlayerPrefs GiveCoins", "quit");
            Assert.Contains("coin_currency_ID = 1000", session.Run("prefs coin_currency_ID"));
            // This write goes through plain PlayerPrefs, bypassing EncryptedPlayerPrefs, so the
            // stored bytes are not in the encrypted form.
            UnityEngine.PlayerPrefs.SetString("coin_currency_ID", System.Convert.ToBase64String(new byte[] { 1, 2, 3 }));
            UnityEngine.PlayerPrefs.Save();
            session.Restart();
            // The unreadable value must come back as not set, without an exception and without a
            // wrong number.
            Assert.Contains("coin_currency_ID is not set", session.Run("prefs coin_currency_ID"));
        }

        [Fact]
        public void SplashFadesToTheMainMenuWithCurrenciesAndTheTwoDailyNotifications()
        {
            // Scheduled is static and shared across tests, so it is emptied before this launch.
            NotificationService.Scheduled.Clear();
            using var session = new GameSession(splash: true);
            Assert.Contains("splash: active", session.Run("show splash"));
            // The menu waits for the splash's end: a tap on a cat does nothing.
            Assert.Contains("catButton1 is inactive", session.Run("tap catButton1"));
            Assert.Contains("adButton is inactive", session.Run("tap adButton"));
            // The five seconds cover the splash fade.
            var shown = session.Run("wait 5", "show mainMenu", "show splash", "show quantity/0", "show quantity/1");
            Assert.Contains("mainMenu: active", shown);
            Assert.Contains("splash: inactive", shown);
            // Split yields one more piece than there are matches, so this counts exactly two
            // counters showing "0".
            Assert.Equal(2, shown.Split("EasyFontTextMesh: \"0\"").Length - 1);
            // A second launch replaces the day's notifications instead of adding more, and the splash shows the caught fish.
            session.Run("event modifyPlayerPrefs FishCapture", "quit");
            session.Restart();
            // Exactly two notifications remain after the second launch, one firing at 12 and one
            // at 21.
            Assert.Equal(new[] { 12, 21 }, NotificationService.Scheduled.Select(n => n.FireDate.Hour).OrderBy(h => h));
            Assert.Contains("sprite fish30,", session.Run("show fishBuild/0/0/0/0"));
            Assert.DoesNotContain("Exception", session.Log + session.Run("wait 5"));
        }

        // Taps on the water, each after the balloon has grown.
        static string[] Taps(int count)
        {
            // The same pair is repeated and flattened, so Taps(2) gives tap, wait 1, tap, wait 1.
            return Enumerable.Repeat(new[] { "tap", "wait 1" }, count).SelectMany(c => c).ToArray();
        }

        [Fact]
        public void TutorialGoesFromTheFirstBalloonThroughTheGearToTheFirstCatchAndResumes()
        {
            using var session = new GameSession();
            // Before the balloon has grown a tap does not skip it, and the cat waits for its turn; the menu's other buttons are hidden.
            Assert.Contains("\"Meow! Welcome to the dock!\"", session.Run("tap", "show balloon0/0"));
            Assert.Contains("weatherButton is inactive", session.Run("tap weatherButton"));
            Assert.Contains("catButton1 has no enabled collider", session.Run("tap catButton1"));
            session.Run("wait 1");
            // These counts follow the tutorial's lines; one tap too few leaves the step unfinished
            // and the later asserts fail.
            session.Run(Taps(14));
            // While the cat shows its gear, the line and bait tabs take no tap: the rod comes first.
            session.Run("tap catButton1", "wait 2");
            // Both tabs must answer "no enabled collider", hence a count of exactly two.
            Assert.Equal(2, session.Run("tap fishingLineButton", "tap baitButton").Split("no enabled collider").Length - 1);
            session.Run(Taps(2));
            session.Run("tap rodButton", "wait 1");
            session.Run(Taps(3));
            session.Run("tap rodButton1", "wait 1");
            // The Tutorial pref records the step reached, and the later relaunches resume from it.
            Assert.Equal("1", session.Pref("Tutorial"));
            // A second launch opens the gear again at the step it had reached.
            session.Run("quit");
            session.Restart();
            Assert.Contains("gearBanner: active", session.Run("wait 5", "show gearBanner"));
            session.Run("tap fishingLineButton", "wait 1");
            Assert.Contains("\"Great! Now the fishing line.\"", session.Run("show balloon0/0"));
            session.Run(Taps(4));
            Assert.Equal("2", session.Pref("Tutorial"));
            session.Run("tap lineButton1", "wait 1", "tap confirmButton", "wait 1");
            // Relaunched after the repair (Tutorial 3), the repaired line is there to equip.
            Assert.Equal("3", session.Pref("Tutorial"));
            session.Run("quit");
            session.Restart();
            // A tap on the water takes the balloon down, as at step 1.
            Assert.Contains("Grow=False", session.Run("wait 1", "tap", "wait 1", "show balloon2"));
            session.Run("tap lineButton1", "wait 1");
            // The tutorial's 1000 coins less the repair, in the save and on the main menu's coin count.
            Assert.Contains("coin_currency_ID = 800", session.Run("prefs coin_currency_ID"));
            Assert.Contains("EasyFontTextMesh: \"800\"", session.Run("show quantity/0"));
            Assert.Equal("4", session.Pref("Tutorial"));
            session.Run("tap baitButton", "wait 1");
            session.Run(Taps(3));
            session.Run("tap baitButton0", "wait 1", "tap readyButton", "wait 1");
            Assert.Equal("6", session.Pref("Tutorial"));
            session.Run("wait 10");
            Assert.Contains("\"Look! A fish is biting!\"", session.Run("show balloon0/0"));
            session.Run(Taps(2));
            session.Run("tap catButton1", "wait 5");
            // Forty taps are enough to reel in the tutorial's first fish.
            session.Run(Enumerable.Repeat("tap", 40).ToArray());
            session.Run("wait 3");
            Assert.Equal("7", session.Pref("Tutorial"));
            session.Run("event cat Snapshot", "wait 2", "tap okSellMiniGame", "wait 3");
            // The level bar shows again but takes no tap while the cat talks.
            Assert.Contains("levelButton has no enabled collider", session.Run("tap levelButton"));
            session.Run(Taps(7));
            session.Run("wait 2");
            Assert.Equal("9", session.Pref("Tutorial"));
            Assert.Contains("weatherBannerParent: active", session.Run("tap weatherButton", "wait 1", "show weatherBannerParent"));
            // Only the first entry of FishNumbers is checked.
            Assert.StartsWith("1", session.Pref("FishNumbers"));
            Assert.DoesNotContain("Exception", session.Log);
            // Launches after the tutorial are clean too.
            session.Run("quit");
            session.Restart();
            session.Run("wait 5");
            Assert.DoesNotContain("Exception", session.Log);
        }

        [Fact]
        public void ATutorialQuitBeforeKeepingTheFirstCatchResumesAfterItAndEnds()
        {
            using var session = new GameSession();
            session.Run("event modifyPlayerPrefs AfterMinigame", "quit");
            session.Restart();
            Assert.Contains("\"Wow, your first fish! Well done!\"", session.Run("wait 1", "show balloon1/0"));
            session.Run(Taps(7));
            Assert.Equal("9", session.Pref("Tutorial"));
        }

        [Theory]
        [InlineData(0, "ENG")]
        [InlineData(1, "ESP")]
        [InlineData(2, "POR")]
        [InlineData(3, "CHS")]
        [InlineData(4, "CHT")]
        public void TutorialSpeaksTheSavedLanguage(int language, string file)
        {
            using var session = new GameSession();
            UnityEngine.PlayerPrefs.SetInt("language", language);
            UnityEngine.PlayerPrefs.Save();
            session.Restart();
            var json = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(
                System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "TutorialEventTree" + file + ".json")));
            var first = json.RootElement.GetProperty("nodes")[0].GetProperty("nodeText").GetString();
            // The quotes match the way show prints a text mesh.
            Assert.Contains("\"" + first + "\"", session.Run("show balloon0/0"));
        }

        // The climate and the five daily fish that the banner shows: each a fish of that climate, black while uncaught, white once caught.
        static int DailyFishOfTheClimate(GameSession session)
        {
            // Daily fish indexes are mapped to a climate as 1 + index % 6, so climates run from 1
            // to 6; fish 13, for example, belongs to climate 2.
            int climate = Prefs(session, "ActualClimate")[0];
            var fishes = Prefs(session, "DailyFishes0", "DailyFishes1", "DailyFishes2", "DailyFishes3", "DailyFishes4");
            var caught = session.Pref("FishNumbers");
            for (int i = 0; i < 5; i++)
            {
                Assert.Equal(climate, 1 + fishes[i] % 6);
                // A '0' in FishNumbers at the fish's index means uncaught, drawn black; any other
                // digit means caught, drawn white.
                var tint = caught[fishes[i]] == '0' ? "0.000, 0.000, 0.000" : "1.000, 1.000, 1.000";
                Assert.Contains($"sprite fish{fishes[i]}0, RGBA({tint}, 1.000)", session.Run($"show weatherBanner/7/{i}/0/0"));
            }
            // The five daily fish must all differ.
            Assert.Equal(5, fishes.Distinct().Count());
            return climate;
        }

        static int[] Prefs(GameSession session, params string[] keys)
        {
            // Each line reads "key = value", and values come back in the order the keys were
            // given. A key that is not set has no " = ", so indexing [1] throws.
            return session.Run("prefs " + string.Join(" ", keys)).Split('\n', System.StringSplitOptions.RemoveEmptyEntries)
                .Select(line => int.Parse(line.Split(" = ")[1])).ToArray();
        }

        [Fact]
        public void WeatherBannerListsTheDailyFishAndClosesByTapOrBackKey()
        {
            using var session = GameSession.PastTutorial();
            // A save just past the tutorial starts in climate 1 or 2.
            Assert.Contains(DailyFishOfTheClimate(session), new[] { 1, 2 });
            session.Run("wait 5", "tap weatherButton", "wait 1");
            Assert.Contains("weatherBannerParent: active", session.Run("show weatherBannerParent"));
            // The banner blocks the main menu's buttons.
            Assert.Contains("weatherButton has no enabled collider: the tap does nothing", session.Run("tap weatherButton"));
            session.Run("tap cancelWeather", "wait 1");
            Assert.Contains("weatherBannerParent: inactive", session.Run("show weatherBannerParent"));
            // The first close opens the next-update banner once; its close gives the menu back.
            Assert.Contains("Grow=True", session.Run("show nextUpdateBanner"));
            // NextUpdate becomes 1 after the banner is shown, so it opens only once.
            Assert.Equal("1", session.Pref("NextUpdate"));
            session.Run("tap cancelNextUpdate", "wait 1", "tap weatherButton", "wait 1");
            Assert.Contains("weatherBannerParent: active", session.Run("show weatherBannerParent"));
            session.Run("key escape", "wait 1");
            Assert.Contains("weatherBannerParent: inactive", session.Run("show weatherBannerParent"));
            Assert.Contains("nextUpdate: inactive", session.Run("show nextUpdate"));
            // The back key with no banner open does nothing.
            session.Run("key escape", "wait 1");
            Assert.Contains("weatherBannerParent: inactive", session.Run("show weatherBannerParent"));
            Assert.DoesNotContain("Exception", session.Log);
        }

        [Fact]
        public void WatchingTheAdChangesTheClimateAndItsDailyFish()
        {
            using var session = GameSession.PastTutorial();
            int before = DailyFishOfTheClimate(session);
            // The scenery shows the climate: the mountains its art, the clear clouds drift (CloudController).
            var scenery = session.Run("show mountainsBefore0", "show cloudsBefore0");
            Assert.Contains($"sprite mountainsImages{before - 1},", scenery);
            Assert.Contains("state \"CloudMovement\"", scenery);
            session.Run("wait 5", "tap weatherButton", "wait 1", "tap changeClimate", "wait 2");
            int after = DailyFishOfTheClimate(session);
            Assert.NotEqual(before, after);
            // The banner opens again on the new climate.
            Assert.Contains("weatherBannerParent: active", session.Run("show weatherBannerParent"));
            Assert.Contains($"sprite weather{after - 1},", session.Run("show climateSimbol"));
            // Well past the change of scenery, the scene still runs cleanly, with the new climate's mountains.
            Assert.Contains($"sprite mountainsImages{after - 1},", session.Run("wait 30", "show mountainsBefore0"));
            Assert.DoesNotContain("Exception", session.Log);
            // A change to rain plays the rain's sound on either of the scenery's two layers (the changes alternate them).
            foreach (int climate in new[] { 1, 3, 1, 1, 3 })
            {
                EncryptedPlayerPrefs.SetInt("ActualClimate", climate);
                session.Run("event climateLogic ChangeComponents");
                // The second AudioSource on the main camera carries the sound checked here.
                Assert.Equal(climate == 3 ? "sfx2" : "sfx1", UnityEngine.Camera.main.GetComponents<UnityEngine.AudioSource>()[1].clip.name);
            }
        }
    }
}
