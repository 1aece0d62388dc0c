// The start program: loads the game's scene and reads a player's actions, one command a line.
using System;
using System.Diagnostics;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string save = "catfish.save";
            string cloud = "catfish.cloud";
            // Arguments are read as flag and value pairs, and an unknown flag exits with code 2. A
            // lone trailing argument is skipped because the loop needs i + 1 in range, so "--save
            // a.save x" sets only save.
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--save")
                {
                    save = args[i + 1];
                }
                else if (args[i] == "--cloud")
                {
                    cloud = args[i + 1];
                }
                else
                {
                    Console.Error.WriteLine("usage: play [--save FILE] [--cloud FILE]");
                    return 2;
                }
            }
            var game = new Game(save, cloud, true);
            Console.Write(game.Start());
            var clock = Stopwatch.StartNew();
            string line;
            while (!game.Over && (line = Console.ReadLine()) != null)
            {
                // The game is handed the seconds since the last output was written, which is the
                // player's wait, before the command runs.
                game.CatchUp(clock.Elapsed.TotalSeconds);
                Console.Write(game.Run(line));
                clock.Restart();
            }
            // If input ends before the game is over, "quit" is still run once.
            if (!game.Over)
            {
                Console.Write(game.Run("quit"));
            }
            return 0;
        }
    }
}
