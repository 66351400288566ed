// The host's part for VelsaTra: builds the scene, then reads typed commands, one a line, each standing
// for one UI event of the scene. The frames run after each command and during `wait`. End of input quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VelsaTra;

namespace VelsaTraHost
{
    public static class Program
    {
        const string Help = @"Commands:
  Manager.<Method> [args]    a button of the scene, e.g. Manager.ChangeCup 3, Manager.SaveGif, Manager.OpenFile
  vs_lights.Switch true|false   the lighting preset
  click sideAd|mainAd|bannerad  click an ad
  speed <degrees per second>    the speed slider
  toggle <name>                 Single, Multi, Normal, Transparent, White, Low, Medium, High
  language 0|1                  the language dropdown (English, German)
  escape                        the Escape key
  drag <pixels>                 drag the mouse across the product
  wait <seconds>                run the frames
  show                          print what the screen shows
  help";

        public static void Main(string[] args)
        {
            // The first argument, when given, sets the data folder; otherwise the current path is
            // kept.
            Application.persistentDataPath = args.Length > 0 ? args[0] : Application.persistentDataPath;
            SceneBuilder scene = SceneBuilder.Build();
            // One frame runs before the first prompt, so the scene's start-up code has already
            // run.
            EngineLoop.RunFrame();
            Console.WriteLine("VelsaTra host. Type help for the commands.");
            string line;
            while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                try
                {
                    Run(scene, line.Trim());
                }
                catch (Exception e)
                {
                    // Reflection wraps a called method's exception, so the inner message is the
                    // useful one.
                    Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
                }
                // A frame runs after every line, even an empty or failed one.
                EngineLoop.RunFrame();
            }
        }

        public static void Run(SceneBuilder scene, string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? words[1] : "";
            // Missing or unreadable arguments give 0, and the invariant culture makes 1.5 read the
            // same in every locale.
            float number = words.Length > 1 && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0;
            switch (words[0])
            {
                case "help": Console.WriteLine(Help); break;
                // An unknown ad name throws a KeyNotFoundException, which Main reports.
                case "click": scene.Ads[arg].GetComponent<UnityEngine.UI.Button>().onClick.Invoke(); break;
                case "speed": scene.Manager.speedSlider.value = number; break;
                // Only switches a toggle on; the ToggleGroup switches the others of its group off.
                case "toggle": scene.Toggles[arg].isOn = true; break;
                // Truncates, so language 1.9 selects 1.
                case "language": scene.Manager.langDropDown.value = (int)number; break;
                case "escape": Input.SimulateKeyDown(KeyCode.Escape); break;
                case "wait": EngineLoop.Run(number); break;
                case "show": Console.Write(Show(scene)); break;
                // Presses at (640, 360), moves in ten equal steps of one frame each, then
                // releases. Drag 100 moves 10 pixels a frame, which MouseRotate at speed 0.5 turns
                // into -5 degrees a frame, -50 in all.
                case "drag":
                    Input.SimulateMouse(new Vector3(640, 360), true);
                    for (int i = 1; i <= 10; i++)
                    {
                        EngineLoop.RunFrame();
                        Input.SimulateMouse(new Vector3(640 + number * i / 10, 360), true);
                    }
                    EngineLoop.RunFrame();
                    // The release is seen on the frame Main runs after this command.
                    Input.SimulateMouse(new Vector3(640 + number, 360), false);
                    break;
                default:
                    // Manager.ChangeCup 3 splits into the target Manager, the method ChangeCup and
                    // the argument 3; a known target without a dot throws when call[1] is read.
                    string[] call = words[0].Split('.');
                    object target = call[0] == "Manager" ? scene.Manager : call[0] == "vs_lights" ? (object)scene.Lights : throw new ArgumentException("Unknown command: " + line);
                    Invoke(target, call[1], words.Skip(1).ToArray());
                    break;
            }
        }

        // Calls the public method with as many parameters as there are arguments, each converted to its type.
        static void Invoke(object target, string name, string[] args)
        {
            // The first public method with that name and that many parameters wins; when none
            // matches, First throws.
            MethodInfo method = target.GetType().GetMethods().First(mi => mi.Name == name && mi.GetParameters().Length == args.Length);
            // Colour parameters go through HelperMethods.Parse, so #249fed works. Others use
            // Convert.ChangeType, so true becomes a bool and 3 an int.
            object[] values = method.GetParameters().Select((p, i) => p.ParameterType == typeof(Color) ? HelperMethods.Parse(args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result = method.Invoke(target, values);
            // A method returning an IEnumerator is started as a coroutine on the target; any other
            // non-null result is printed, a Sprite by its texture.
            if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
            else if (result != null) Console.WriteLine(result is Sprite sprite ? "Sprite " + sprite.texture : result);
        }

        // What the screen would show: the panels and texts on screen, the product and the materials.
        public static string Show(SceneBuilder scene)
        {
            Manager m = scene.Manager;
            var text = new System.Text.StringBuilder();
            // activeInHierarchy leaves out panels that are inactive or sit under an inactive
            // parent.
            text.AppendLine("Panels: " + string.Join(", ", scene.Panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
            foreach (var t in scene.Texts.Where(t => t.gameObject.activeInHierarchy && t.text != "")) text.AppendLine($"Text {t.name}: {t.text}");
            // Turning shows as off while a mouse drag holds Manager.Freeze.
            text.AppendLine($"Product: {m.mugObject.name} at {m.mugObject.transform.eulerAngles}, turning {(m.bRotate && !Manager.Freeze ? "on" : "off")} at {m.speedSlider.value}");
            foreach (Material mat in scene.Materials) text.AppendLine($"Material {mat.name}: {mat.color} {mat.mainTexture}");
            // Only ads on screen are listed, each with its texture and target address.
            foreach (var ad in scene.Ads.Values.Where(a => a.gameObject.activeInHierarchy)) text.AppendLine($"Ad {ad.name}: {ad.GetComponent<UnityEngine.UI.RawImage>().texture} -> {ad.getMeUrl}");
            text.AppendLine($"Lights: {RenderSettings.ambientSkyColor}, reflection {RenderSettings.reflectionIntensity}");
            return text.ToString();
        }
    }
}
