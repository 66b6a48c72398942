// Stand-in for UnityEngine.Application: the running player (data folder, quitting, opening links).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Folder for the game's saved files: the GAME_DATA_PATH environment variable, else a
        /// folder under the user's local application data. Created when missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GameClient");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Always true: the code runs as the player, never in an editor.</summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>Raised by Quit, so a host or test can see that the game asked to quit.</summary>
        public static event Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (quitting != null)
                quitting();
        }

        /// <summary>The address last given to OpenURL (there is no browser to open it in).</summary>
        public static string LastOpenedURL { get; private set; }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
            LastOpenedURL = url;
        }
    }
}
