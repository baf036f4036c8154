/*
 * Drives the game from typed commands. Setup resets Engine, registers prefabs and scenes and
 * prints each scene load; Start then opens MainMenu, whose builder Setup registered, so Setup must
 * run first. Execute splits a line, parses its arguments and dispatches to Tap, Drag, Click, Key
 * or Wait, which send input to Engine and step it through Frame. Once Engine.QuitRequested is set,
 * Frame stops stepping, and every command reports this in its bool result.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    // Plays Unity's part: registers scenes and assets, feeds input and runs 0.02 s frames.
    public static class Host
    {
        public const string Usage = "Commands: tap X Y | drag X Y1 Y2 | click NAME | key NAME | wait SECONDS | quit";

        public static void Setup(string dataPath)
        {
            Engine.Reset(dataPath);
            Prefabs.Register();
            Scenes.Register();
            Engine.SceneLoaded += name => System.Console.WriteLine("Scene: " + name);
        }

        public static void Start()
        {
            SceneManager.LoadScene("MainMenu");
            Frame();
        }

        // One frame, unless the game asked to quit; false once it has.
        public static bool Frame()
        {
            // The frame itself may request quitting, so the flag is read again after it.
            if (!Engine.QuitRequested)
                Engine.Frame();
            return !Engine.QuitRequested;
        }

        public static void Tap(float x, float y)
        {
            Engine.MouseDown(ToScreen(x, y));
            // A tap spans two frames, press then release; if the press frame quit, no release is
            // sent.
            if (Frame())
            {
                Engine.MouseUp();
                Frame();
            }
        }

        // Press at y1, move to y2 over ten frames (in screen space, as a finger), release.
        public static void Drag(float x, float y1, float y2)
        {
            Vector3 from = ToScreen(x, y1), to = ToScreen(x, y2);
            Engine.MouseDown(from);
            // Frame runs before each move, so the first frame still sees the press point; the last
            // move, exactly to the end point, and the release both come before the final frame.
            for (int i = 1; i <= 10 && Frame(); i++)
                Engine.MouseMove(Vector3.Lerp(from, to, i / 10f));
            Engine.MouseUp();
            Frame();
        }

        public static void Click(string name)
        {
            var go = GameObject.Find(name);
            // GameObject.Find only finds active objects, and the Button must sit on that object
            // itself.
            var button = go == null ? null : go.GetComponent<Button>();
            if (button == null)
                System.Console.WriteLine("No active button named " + name);
            else
                button.onClick.Invoke();
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Engine.KeyDown(key);
            Frame();
            // No frame follows the release, so the next command's first frame is the one that sees
            // it.
            Engine.KeyUp(key);
        }

        public static void Wait(float seconds)
        {
            // Counts whole frames of Time.fixedDeltaTime: with 0.02, wait 1 gives 50 frames, and
            // wait 0.001 rounds to 0 and is raised to 1.
            int frames = System.Math.Max(1, (int)System.Math.Round(seconds / Time.fixedDeltaTime));
            for (int i = 0; i < frames && Frame(); i++)
            {
            }
        }

        // Runs one command line; false on quit.
        public static bool Execute(string line)
        {
            var p = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0)
                return !Engine.QuitRequested;
            // Arguments: numbers, except for click and key.
            var n = new float[p.Length - 1];
            var key = default(KeyCode);
            // key needs exactly one argument, matched case-insensitively against KeyCode names;
            // Enum.TryParse also accepts numeric text.
            bool ok = p[0] == "key" ? p.Length == 2 && System.Enum.TryParse(p[1], true, out key) : true;
            // Numbers use the invariant culture, so 1.5 parses but 1,5 does not; one bad argument
            // makes ok false.
            for (int i = 1; i < p.Length && p[0] != "click" && p[0] != "key"; i++)
                ok &= float.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]);
            // A failed guard falls through to the usage text, as with tap 1 or click with two
            // words; quit ignores its arguments.
            switch (p[0])
            {
                case "quit":
                    return false;
                case "tap" when ok && n.Length == 2:
                    Tap(n[0], n[1]);
                    break;
                case "drag" when ok && n.Length == 3:
                    Drag(n[0], n[1], n[2]);
                    break;
                case "click" when p.Length == 2:
                    Click(p[1]);
                    break;
                case "key" when ok:
                    Key(key);
                    break;
                case "wait" when ok && n.Length == 1:
                    Wait(n[0]);
                    break;
                default:
                    System.Console.WriteLine(Usage);
                    break;
            }
            return !Engine.QuitRequested;
        }

        static Vector3 ToScreen(float x, float y)
        {
            return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
        }
    }
}
