using System;
using System.IO;
using Play;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // A session of the start program on a fresh save file, driven by the player's commands.
    public sealed class GameSession : IDisposable
    {
        readonly string folder = Directory.CreateTempSubdirectory("catfish").FullName;
        public Game Game { get; private set; }
        public string Log { get; private set; }

        public GameSession(string cloud = null)
        {
            if (cloud != null)
            {
                File.WriteAllText(CloudFile, cloud);
            }
            Restart();
        }

        public string SaveFile => Path.Combine(folder, "save");
        public string CloudFile => Path.Combine(folder, "cloud");

        public void Restart()
        {
            IAPManager.m_StoreController = null; // static: a new scene's IAPManager initialises the store again
            Game = new Game(SaveFile, CloudFile);
            Log = Game.Start();
        }

        public string Run(params string[] commands)
        {
            string text = "";
            foreach (var command in commands)
            {
                text += Game.Run(command);
            }
            Log += text;
            return text;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
