// Replacement for the SFB plug-in (Unity Standalone File Browser): a file dialog on the console. It prints
// the title and reads a path from standard input; an empty line cancels.
using System;
using System.IO;

namespace SFB
{
    public static class StandaloneFileBrowser
    {
        // Accepts only a file that exists, and asks again otherwise. Cancelled: an empty array.
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            while (true)
            {
                Console.WriteLine(title + ": path of the file (empty line cancels)");
                string path = Console.ReadLine();
                if (string.IsNullOrWhiteSpace(path)) return new string[0];
                if (File.Exists(path.Trim())) return new[] { Path.GetFullPath(path.Trim()) };
                Console.WriteLine("No such file: " + path);
            }
        }

        // Adds the extension when the path has none. Cancelled: an empty string.
        public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
        {
            Console.WriteLine(title + ": path to save " + defaultName + "." + extension + " (empty line cancels)");
            string path = Console.ReadLine();
            if (string.IsNullOrWhiteSpace(path)) return string.Empty;
            path = Path.GetFullPath(path.Trim());
            return Path.HasExtension(path) ? path : path + "." + extension;
        }
    }
}
