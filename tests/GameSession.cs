using System;
using System.IO;
using System.Linq;
using Play;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // A session of the start program on a fresh save file, driven by the player's commands.
    public sealed class GameSession : IDisposable
    {
        /// <summary>
        /// Each session has its own save and cloud files, deleted in Dispose.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory("catfish").FullName;
        public Game Game { get; private set; }
        public string Log { get; private set; }

        // splash: the session starts at load, before the splash has faded to the main menu.
        public GameSession(string cloud = null, bool splash = false)
        {
            if (cloud != null)
            {
                File.WriteAllText(CloudFile, cloud);
            }
            Restart(splash);
        }

        // A save past the tutorial through the scene's own test helper, on its second launch; edit changes the saved values before it.
        public static GameSession PastTutorial(Action edit = null)
        {
            var session = new GameSession();
            // Quitting writes the tutorial's end to the save before the edits.
            session.Run("event modifyPlayerPrefs EndTutorial", "quit");
            edit?.Invoke();
            // The edits must reach the save file before the next launch reads it.
            UnityEngine.PlayerPrefs.Save();
            session.Restart();
            return session;
        }

        // A save restored from the cloud at the first launch: the player answers the prompt Yes and the game runs these seconds past the reloaded scene's splash.
        public static GameSession Restored(string cloud, int seconds)
        {
            var session = new GameSession(cloud);
            // The 4.5 seconds are the reloaded scene's splash, as in Restart.
            session.Run("answer Yes", "wait 4.5", "wait " + seconds);
            return session;
        }

        // A cloud save past the tutorial: cat 1 with rod 1, line 1 (3 hearts) and 5 baits, 6 casts done; NoFish: nothing caught yet.
        public const string Saved = "coin_currency_ID=500\njewel_currency_ID=60\nTutorial=9\nRodLaunches=6\nCatSelected1=1\n"
            + "SlotSelectedRod1=1\nSlotSelectedLine1=1\nSlot1LineLife1=3\nSelectedBait1=1\nBaitQuantity1=5\nTotalBait=5\n";
        public static readonly string NoFish = "FishNumbers=" + new string('0', 111) + "\n";

        // Cast with Ready, pay a gem to end the wait, tap the cat with the bite; the mini game has said GO.
        public static void StartReel(GameSession session)
        {
            session.Run("tap catButton1", "wait 1", "tap readyButton", "wait 5", "tap paymentTag", "wait 1", "tap catButton1", "wait 4");
        }

        // Taps on empty water (the mini game's taps reel the fish in).
        public static void Taps(GameSession session, int count)
        {
            session.Run(Enumerable.Repeat("tap", count).ToArray());
        }

        public string SaveFile => Path.Combine(folder, "save");
        public string CloudFile => Path.Combine(folder, "cloud");

        public void Restart(bool splash = false)
        {
            IAPManager.m_StoreController = null; // static: a new scene's IAPManager initialises the store again
            LocalizationText.SetLanguage("EN"); // static too: a new launch starts in the device's English
            Game = new Game(SaveFile, CloudFile);
            // Unless splash is asked for, the session starts at the main menu, 4.5 seconds in.
            Log = Game.Start() + (splash ? "" : Game.Run("wait 4.5"));
        }

        public string Run(params string[] commands)
        {
            string text = "";
            foreach (var command in commands)
            {
                text += Game.Run(command);
            }
            // The whole log is kept so NoErrorsFrom can search every command's output.
            Log += text;
            return text;
        }

        // A saved value as the prefs command shows it, "" when it is not set.
        public string Pref(string key)
        {
            var line = Run("prefs " + key).Trim();
            // "Level = 5" gives "5": the key and the three characters " = " are cut.
            return line.StartsWith(key + " = ") ? line.Substring(key.Length + 3) : "";
        }

        // A saved whole number, 0 when it is not set.
        public int Number(string key)
        {
            var value = Pref(key);
            return value == "" ? 0 : int.Parse(value);
        }

        // No exception came from these scripts (a regex alternation): "at SCRIPT" of a stack line is nowhere in the log.
        public void NoErrorsFrom(string scripts)
        {
            // The names go into the pattern as they are, so a dot in them matches any character.
            Assert.DoesNotMatch("at (" + scripts + ")", Log);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
