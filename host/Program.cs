// The start: plays the Unity player's part. It registers the scenes, loads the first one and runs
// frames, reading commands on standard input, one a line.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Boot.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Run(line, Console.Out))
                    break;
            }
            return 0;
        }
    }
}
