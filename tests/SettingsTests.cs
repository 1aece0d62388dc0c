/*
 * Drives the settings panel, languages, secret codes, Google Play sign-in, cloud restore, the rate
 * prompt, the exit banner and the debug switches through text commands on a game session. Most
 * tests start from `PastTutorial`, a save that declined the restore prompt and finished the
 * tutorial, opened for a second launch. A whole command batch is run, and the test then looks for
 * text in the batch's combined output. `Thrown` is matched against that output so that an
 * exception from one of these scripts fails the test. Two tests change the static screen width or
 * the inspector switches, and reset them in a finally block.
 */
using System;
using Play;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        // An exception thrown by the scripts of these jobs (others' scripts may still log theirs).
        const string Thrown = @"\n  at (SettingsButton|CancelSettings|MusicSFX|AboutUs|CancelAboutUs|ArrowsTips|CancelTips|SocialMedia|ChangeLanguage|Language|TipsSecret|SecretCodes|Google\w+|ModifyPlayerPrefs|RestoreButton|RateButtons|NoExit|YesExit|CancelNextUpdate|GiveCoins|AudioFromAnim)\.";
        /// <summary>
        /// The cloud record to restore: currencies, a finished tutorial, a 10-character fish record
        /// with two fish caught, a second cat, a rod and a rate counter.
        /// </summary>
        const string CloudSave = "coin_currency_ID=4321\njewel_currency_ID=77\nTutorial=9\nFishNumbers=1020000000\nCatCharacter2=1\nSlot1Rod3=1\nShareApp=10\n";

        // A save past the tutorial (the restore prompt declined), on its second launch.
        static GameSession PastTutorial(string cloud = null)
        {
            var session = new GameSession(cloud);
            // Declining the prompt and firing the tutorial's end event, then quitting and
            // restarting, reads the finished tutorial back at the next launch.
            session.Run("answer No", "event modifyPlayerPrefs EndTutorial", "quit");
            session.Restart();
            return session;
        }

        static string Settings(GameSession session, params string[] commands)
        {
            // The half-second wait lets the panel open before the commands run.
            session.Run("tap settingsButton", "wait 0.5");
            return session.Run(commands);
        }

        [Fact]
        public void SettingsOpenAndCloseAndTheirSwitchesAndPagesWork()
        {
            using var session = PastTutorial();
            var text = Settings(session, "show settings", "tap musicTexts/musicOff", "tap sfxTexts/sfxOff", "prefs music SFX",
                "tap facebookSettings", "tap twitterSettings", "tap cancelSettings", "wait 0.5", "show settings");
            Assert.Contains("settings: active", text);
            Assert.Contains("music = 0", text);
            Assert.Contains("SFX = 0", text);
            Assert.Contains("https://www.facebook.com/SampleAngler/", text);
            Assert.Contains("https://www.twitter.com/SampleStudio", text);
            Assert.Contains("settings: inactive", text);

            text = Settings(session, "tap musicTexts/musicOn", "tap sfxTexts/sfxOn", "prefs music SFX", "show musicTexts/musicOn",
                "tap aboutUs", "wait 0.5", "show aboutUsBanner", "key escape", "wait 0.5", "show aboutUsBanner", "show settings",
                "tap tipsSecret", "wait 0.5", "tap tipsRight", "show actualTips", "tap cancelTips", "wait 0.5", "show tipsBanner",
                "key escape", "wait 0.5", "show settings", "show settingsButton");
            Assert.Contains("music = 1", text);
            Assert.Contains("SFX = 1", text);
            // Only the output after the musicOn show is searched, so the disabled collider belongs
            // to that button and not to an earlier one.
            Assert.Contains("BoxCollider2D (disabled)", text.Split("musicTexts/musicOn:")[1]);
            Assert.Contains("aboutUsBanner: active", text);
            // Escape closes the about banner, and the panel above it with it.
            Assert.Contains("aboutUsBanner: inactive parent", text);
            // One tap right in the tips moves to the second of nine pages.
            Assert.Contains("\"2/9\"", text);
            Assert.Contains("tipsBanner: inactive parent", text);
            Assert.Contains("settings: inactive", text);
            // After the panel closes, the settings button has every collider enabled again.
            Assert.DoesNotContain("(disabled)", text.Split("settingsButton:")[1]);
            Assert.DoesNotMatch(Thrown, text);
        }

        [Fact]
        public void TheLanguageButtonStepsThroughTheFiveLanguagesAndTheTextsFollow()
        {
            using var session = PastTutorial();
            var texts = new[] { "Restaurar progreso", "Restaurar progresso", "恢复进度", "恢復進度", "Restore progress" };
            Assert.Contains("\"Restore progress\"", Settings(session, "show restoreButton"));
            // The menu's task label follows too: its mission (1 or 2 for a first task) in the new language.
            var mission = "Mission" + (session.Number("ActualTask") <= 2 ? 1 : 2) + "-1";
            for (int i = 0; i < 5; i++)
            {
                var text = session.Run("tap languageButton", "prefs language", "show restoreButton", "show taskButton/1");
                // Each tap moves to the next of five languages and wraps after 4: from 0 the taps
                // give 1, 2, 3, 4 and then 0, and texts[i] is the restore label for language (i +
                // 1) % 5.
                Assert.Contains("language = " + (i + 1) % 5, text);
                Assert.Contains("\"" + texts[i] + "\"", text);
                Assert.Contains("\"" + LocalizationText.GetText(mission), text);
            }
            // The sixth tap leaves language 1 selected, which must still be in use after the
            // restart.
            session.Run("tap languageButton", "quit");
            session.Restart();
            // The menu's task label shows the saved language at launch.
            Assert.Contains("\"¡", session.Run("show taskButton/1"));
            Assert.Contains("\"Restaurar progreso\"", Settings(session, "show restoreButton"));
        }

        [Fact]
        public void ARightSecretCodePaysOnceAndAWrongOneNothing()
        {
            using var session = PastTutorial();
            var before = Settings(session, "tap tipsSecret", "wait 0.5", "prefs coin_currency_ID jewel_currency_ID");
            // The code is typed by setting the input's text directly, and the wait lets it be
            // checked.
            var text = session.Run("event codeText set_text CATFISH0", "wait 1", "prefs coin_currency_ID jewel_currency_ID UsedCode0");
            int coins = Number(before, "coin_currency_ID"), jewels = Number(before, "jewel_currency_ID");
            // A right code pays 500 coins and 10 gems and marks the code as used with 2.
            Assert.Contains("coin_currency_ID = " + (coins + 500), text);
            Assert.Contains("jewel_currency_ID = " + (jewels + 10), text);
            Assert.Contains("UsedCode0 = 2", text);

            // Entering the same code again shows ":(" and pays nothing. A wrong code and a
            // too-short one pay nothing either, and leave the second code unused.
            text = session.Run("event codeText set_text CATFISH0", "show codeText", "wait 1", "event codeText set_text CATFISHX", "event codeText set_text SHORT",
                "wait 1", "prefs coin_currency_ID jewel_currency_ID UsedCode1");
            Assert.Contains("\":(\"", text);
            Assert.Contains("coin_currency_ID = " + (coins + 500), text);
            Assert.Contains("jewel_currency_ID = " + (jewels + 10), text);
            Assert.Contains("UsedCode1 = 0", text);
            Assert.DoesNotMatch(Thrown, text);
        }

        [Fact]
        public void GooglePlaySignsOutAndInAndShowsAchievementsAndTheLeaderboard()
        {
            using var session = PastTutorial();
            var text = Settings(session, "show googleConnect", "tap googleConnect", "prefs GoogleConnect", "show googleConnect");
            // Splitting at the first GoogleConnect value separates the shows before and after
            // signing out. Signing out turns the button's material black and white.
            Assert.Contains("material pixelPerfect", text.Split("GoogleConnect =")[0]);
            Assert.Contains("GoogleConnect = 0", text);
            Assert.Contains("material blackWhite", text.Split("GoogleConnect =")[1]);

            // The achievements and leaderboard are opened while signed out, so the line after that
            // checks that this signed the player back in. The two taps on connect then sign out
            // and in again.
            text = session.Run("tap googleAchievements", "prefs GoogleConnect", "tap googleLeaderboard", "tap googleConnect", "tap googleConnect", "show googleConnect");
            Assert.Contains("Achievements:", text);
            Assert.Contains("GoogleConnect = 1", text);
            Assert.Contains("Leaderboard Captured Fishes", text);
            Assert.Contains("material pixelPerfect", text);
            Assert.DoesNotMatch(Thrown, text);
        }

        [Fact]
        public void TheStartPromptRestoresACloudSaveAndReloadsTheScene()
        {
            // The true flag has the restore prompt answered during the splash, so its alert is
            // already in the log.
            using var session = new GameSession(CloudSave, true); // answered during the splash
            Assert.Contains("Alert: Restore progress", session.Log);
            // The prompt counts the fish in the cloud record, two non-zero characters in
            // 1020000000.
            Assert.Contains("2 fish, ", session.Log);
            var text = session.Run("answer Yes", "wait 1", "prefs coin_currency_ID jewel_currency_ID Tutorial CatCharacter2 Slot1Rod3 RestoreSuccess FishNumbers");
            Assert.Contains("coin_currency_ID = 4321", text);
            Assert.Contains("jewel_currency_ID = 77", text);
            Assert.Contains("Tutorial = 9", text);
            Assert.Contains("CatCharacter2 = 1", text);
            Assert.Contains("Slot1Rod3 = 1", text);
            Assert.Contains("RestoreSuccess = 1", text);
            // The 10-character cloud record is padded with zeros to 111 characters.
            Assert.Contains("FishNumbers = 1020" + new string('0', 107), text);
            Assert.Contains("Sign-In Successfully", text);
            Assert.DoesNotContain("Alert", text);
        }

        [Fact]
        public void TheRestoreButtonRestoresOnceAndNoSaveChangesNothing()
        {
            // A full-length cloud record: its fish merge with the local first fish.
            using var session = PastTutorial(CloudSave.Replace("1020000000", "0213" + new string('0', 107)));
            Assert.DoesNotContain("Alert", session.Log);
            var text = Settings(session, "tap restoreButton", "wait 5", "prefs coin_currency_ID Slot1Rod3 RestoreSuccess FishNumbers");
            Assert.Contains("FishNumbers = 1213" + new string('0', 107), text);
            Assert.Contains("coin_currency_ID = 4321", text);
            Assert.Contains("Slot1Rod3 = 1", text);
            Assert.Contains("RestoreSuccess = 1", text);
            Assert.Contains("Sign-In Successfully", text);
            // Ten coins are added, and a second restore must not undo them: 4321 + 10 = 4331.
            session.Run("tap giveCoins");
            text = Settings(session, "tap restoreButton", "wait 1", "prefs coin_currency_ID");
            Assert.Contains("coin_currency_ID = 4331", text);

            // An empty cloud fish record keeps the local one.
            using var empty = PastTutorial(CloudSave.Replace("1020000000", ""));
            text = Settings(empty, "tap restoreButton", "wait 5", "prefs RestoreSuccess FishNumbers");
            Assert.Contains("RestoreSuccess = 1", text);
            Assert.Contains("FishNumbers = 1" + new string('0', 110), text);

            using var none = PastTutorial();
            Assert.DoesNotContain("Alert", none.Log);
            var coins = none.Run("prefs coin_currency_ID");
            // With no cloud save, restore opens no prompt and answering reports that no alert is
            // open. The coin line is unchanged.
            text = Settings(none, "answer Yes", "tap restoreButton", "wait 1", "prefs coin_currency_ID");
            Assert.Contains("no alert is open", text);
            Assert.Contains(coins, text);
            Assert.DoesNotMatch(Thrown, text);
        }

        // The tenth cast (ShareApp 9 to 10) and a kept catch open the prompt; the answer closes it.
        [Theory]
        [InlineData("rateNever", "Later = 2\nShareApp = 10\n")]
        [InlineData("rateLater", "Later = 1\nShareApp = 0\n")]
        [InlineData("rateNow", "Later = 1\nShareApp = 0\n")]
        public void TheRatePromptAfterACatchTakesTheTappedAnswerAndRateOpensTheStore(string answer, string prefs)
        {
            using var session = GameSession.Restored(GameSession.Saved + GameSession.NoFish + "ShareApp=9\n", 1);
            GameSession.StartReel(session);
            GameSession.Taps(session, 200);
            session.Run("event cat Snapshot", "wait 2", "tap okSellMiniGame", "wait 3");
            // Never sets Later to 2 and keeps the counter at 10. Later and Now both set Later to 1
            // and reset the counter to 0.
            var text = session.Run("tap " + answer, "wait 1", "prefs Later ShareApp");
            Assert.Contains(prefs, text);
            // Only the Now answer opens the store page, so the URL's presence must equal that
            // answer.
            Assert.Equal(answer == "rateNow", text.Contains("play.google.com/store/apps/details?id=com.samplestudio.catfish"));
            // Whatever the answer, the prompt is closed afterwards.
            Assert.Contains("no enabled collider", session.Run("tap rateLater"));
        }

        [Fact]
        public void TheBackKeyOpensTheExitBannerNoClosesItAndYesQuits()
        {
            using var session = PastTutorial();
            // While the exit banner is open the settings button can't be tapped. No closes the
            // banner, and two escapes open and close it again.
            var text = session.Run("key escape", "show exitBanner", "tap settingsButton", "tap noExit", "wait 0.5", "show exitBanner",
                "key escape", "wait 0.1", "key escape", "wait 0.5", "show exitBanner", "key escape");
            Assert.Contains("exitBanner: active", text);
            Assert.Contains("settingsButton has no enabled collider", text);
            // Index 1 holds the first show's output. Indexes 2 and 3 hold the later shows, after
            // No and after the second escape, and neither may be active.
            Assert.DoesNotContain("exitBanner: active", text.Split("exitBanner:")[2] + text.Split("exitBanner:")[3]);
            Assert.False(session.Game.Over);
            session.Run("tap yesExit");
            // Only yes ends the game.
            Assert.True(session.Game.Over);
        }

        [Fact]
        public void GiveCoinsAddsTenAndTheInspectorSwitchesGrantAtStart()
        {
            using var session = PastTutorial();
            var coins = session.Number("coin_currency_ID");
            Assert.Contains("coin_currency_ID = " + (coins + 10), session.Run("tap giveCoins", "prefs coin_currency_ID"));
            // The inspector events can be fired by hand: one fish catch, a level up to 5 and
            // deleting the save, which unsets Tutorial.
            var text = session.Run("event modifyPlayerPrefs FishCapture", "event modifyPlayerPrefs LevelUp", "prefs FishNumbers Level",
                "event modifyPlayerPrefs DeletePlayerPrefs", "prefs Tutorial");
            Assert.Contains("FishNumbers = 1001", text);
            Assert.Contains("Level = 5", text);
            Assert.Contains("Tutorial is not set", text);

            // Turning on the six switches before the session starts makes them apply at launch.
            // The static delegate is reset in finally so later sessions start without it.
            SceneBuilder.ModifyPlayerPrefsInspector = m => (m.coinsGive, m.jewelsGive, m.level, m.allFishes, m.activateSlotCat2, m.rodLaunches) = (true, true, true, true, true, true);
            try
            {
                using var granted = new GameSession();
                text = granted.Run("prefs coin_currency_ID jewel_currency_ID Level FishNumbers ExtraSlot CatCharacter2 RodLaunches");
                Assert.Contains("Level = 5", text);
                Assert.Contains("FishNumbers = " + new string('3', 111), text);
                Assert.Contains("ExtraSlot = 1", text);
                Assert.Contains("CatCharacter2 = 1", text);
                Assert.Contains("RodLaunches = 4", text);
                // Coins and gems are only bounded from below, at 1000 and 50.
                Assert.True(Number(text, "coin_currency_ID") >= 1000 && Number(text, "jewel_currency_ID") >= 50);
            }
            finally
            {
                SceneBuilder.ModifyPlayerPrefsInspector = null;
            }
        }

        static int Number(string text, string key)
        {
            // Takes the first line beginning with "key = " and parses the rest, for example
            // "coin_currency_ID = 510" gives 510. A missing key gives 0.
            var line = Array.Find(text.Split('\n'), l => l.StartsWith(key + " = "));
            return line == null ? 0 : int.Parse(line.Substring(key.Length + 3).Trim());
        }
    }
}
