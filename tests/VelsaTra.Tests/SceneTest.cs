namespace VelsaTra.Tests
{
    using System;
    using System.IO;
    using UnityEngine;
    using VelsaTraHost;

    // Starts the scene as the host example does, with PlayerPrefs and output files in a fresh folder. The
    // lines given stand for what the user types, commands and file dialog answers alike.
    public abstract class SceneTest
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "velsatra-" + Guid.NewGuid().ToString("N"));
        protected readonly StringWriter Output = new StringWriter();
        protected SceneBuilder Scene;
        protected Manager M => Scene.Manager;

        protected void Start(params (string key, string value)[] prefs)
        {
            Directory.CreateDirectory(Folder);
            Application.persistentDataPath = Folder;
            foreach (var (key, value) in prefs) PlayerPrefs.SetString(key, value);
            Console.SetOut(Output);
            Scene = SceneBuilder.Build();
            EngineLoop.RunFrame();
        }

        // Types the lines: each command runs, then a frame, as in the host.
        protected void Type(params string[] lines)
        {
            var input = new StringReader(string.Join("\n", lines));
            Console.SetIn(input);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Program.Run(Scene, line);
                EngineLoop.RunFrame();
            }
        }

        protected static void Wait(float seconds) => EngineLoop.Run(seconds);

        protected string File(string name) => Path.Combine(Folder, name);

        protected static string Art()
        {
            string path = Path.Combine(Path.GetTempPath(), "velsatra-art.png");
            using (var image = new SixLabors.ImageSharp.Image<SixLabors.ImageSharp.PixelFormats.Rgba32>(300, 200))
                SixLabors.ImageSharp.ImageExtensions.SaveAsPng(image, path);
            return path;
        }
    }
}
