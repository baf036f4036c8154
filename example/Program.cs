using UnityEngine;

namespace Example
{
    public static class Program
    {
        // Usage: Example [DATA_FOLDER]; commands come one a line on standard input.
        public static void Main(string[] args)
        {
            string dataPath = args.Length > 0 ? args[0] : System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "save");
            Host.Setup(dataPath);
            Host.Start();
            string line;
            while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null && Host.Execute(line))
            {
            }
            // Sends OnApplicationQuit, so DataManager saves.
            Engine.Quit();
        }
    }
}
