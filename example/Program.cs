// The start: dotnet run --project example [-- --android] [--screen WxH] [--prefs FILE]
// Sets the platform, the screen, the PlayerPrefs file and the server address (GAME_SERVER_URL),
// loads the scene, then reads lines: tap PATH, wait SECONDS, show PATH (PATH is below the UI node).
// It ends at the end of input or when the game quits.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefs = "playerprefs.txt";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--android")
                {
                    Application.platform = RuntimePlatform.Android;
                }
                else if (args[i] == "--screen" && i + 1 < args.Length)
                {
                    string[] size = args[++i].Split('x');
                    Screen.width = int.Parse(size[0]);
                    Screen.height = int.Parse(size[1]);
                }
                else if (args[i] == "--prefs" && i + 1 < args.Length)
                {
                    prefs = args[++i];
                }
            }
            PlayerPrefs.UseFile(prefs);
            Engine.realTime = true;
            bool quit = false;
            Application.quitting += () => quit = true;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            Scene.Load(string.IsNullOrEmpty(server) ? "http://127.0.0.1:5080/" : server);
            Engine.Run(1);

            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(' ', 2);
                string rest = parts.Length > 1 ? parts[1].Trim() : "";
                if (parts[0] == "tap" && rest != "")
                {
                    Scene.Tap(rest);
                }
                else if (parts[0] == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Engine.Run(seconds);
                }
                else if (parts[0] == "show" && rest != "")
                {
                    Console.WriteLine(Scene.Show(rest));
                }
                else if (parts[0] != "")
                {
                    Console.WriteLine("Type: tap PATH | wait SECONDS | show PATH");
                }
            }
        }
    }
}
