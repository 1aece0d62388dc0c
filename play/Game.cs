// The start program's session: the scene, the player's commands and what the game printed after each.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// A play session over the game's static Engine: each public call returns only the text printed
    /// since the previous call.
    /// </summary>
    public class Game
    {
        readonly StringBuilder output = new StringBuilder();
        readonly bool realTime;

        public Game(string saveFile, string cloudFile, bool realTime = false)
        {
            // Engine members are static, so each one is set again here and a new Game does not
            // keep the previous session's printer or quit flag.
            this.realTime = realTime;
            Engine.Print = text => output.AppendLine(text);
            Engine.QuitRequested = false;
            Engine.Unload(true);
            // Time.timeScale is global, so it is reset to 1 here to make frames advance at normal
            // speed.
            Time.timeScale = 1;
            PlayerPrefs.Open(saveFile);
            VoxelBusters.NativePlugins.CloudServices.FilePath = cloudFile;
            Engine.SceneBuilder = SceneBuilder.Build;
        }

        public bool Over => Engine.QuitRequested;

        /// <summary>
        /// Loads the scene and runs one frame, then returns everything printed during the load and
        /// that frame.
        /// </summary>
        public string Start()
        {
            Engine.LoadScene();
            Engine.Frame();
            return Flush();
        }

        // Frames for the time the player spent at the prompt: that time has passed already, so they run without waiting.
        public void CatchUp(double seconds)
        {
            // The time is capped at 600 seconds, so an hour at the prompt runs only 600 seconds of
            // frames. Passing false means it never sleeps, even in real time.
            Wait((float)Math.Min(seconds, 600), false);
        }

        public string Run(string line)
        {
            // RemoveEmptyEntries makes runs of spaces count as one. A blank line returns ""
            // without running a frame.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }
            string arg = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "tap":
                    Tap(arg);
                    break;
                case "swipe":
                    Swipe(arg);
                    break;
                // A guard that fails (drag sideways, wait with text that does not parse) falls
                // through to default and prints the help line.
                case "drag" when arg == "up" || arg == "down":
                    Drag(arg == "up" ? 1 : -1);
                    break;
                case "key" when arg == "escape":
                    Input.Release(KeyCode.Escape);
                    Engine.Frame();
                    break;
                // With no argument the wait is 1 second. InvariantCulture makes "0.5" parse the
                // same in every locale.
                case "wait" when float.TryParse(arg ?? "1", NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    Wait(seconds);
                    break;
                case "event" when words.Length > 2:
                    Event(arg, words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "answer" when arg != null:
                    // The rest of the line is joined back together, so a button label with spaces
                    // works. Repeated spaces come out as one.
                    Answer(string.Join(" ", words.Skip(1)));
                    break;
                case "show":
                    Show(arg);
                    break;
                case "ls":
                    List(arg);
                    break;
                case "prefs":
                    Prefs(words.Skip(1));
                    break;
                case "quit":
                    Engine.Quit();
                    output.AppendLine("bye");
                    break;
                default:
                    output.AppendLine("commands: tap [PATH], swipe left|right|up|down, drag up|down, key escape, wait SECONDS, event PATH METHOD [ARG], answer BUTTON, show PATH, ls [PATH], prefs [KEY...], quit");
                    break;
            }
            return Flush();
        }

        /// <summary>
        /// Taking the text also clears the buffer, so nothing is returned twice.
        /// </summary>
        string Flush()
        {
            var text = output.ToString();
            output.Clear();
            return text;
        }

        /// <summary>
        /// Runs frames of Engine.FrameTime until the time is covered, and stops early once the game
        /// is over. Zero or negative seconds run no frame.
        /// </summary>
        void Wait(float seconds, bool inStep = true)
        {
            var clock = Stopwatch.StartNew();
            // The 0.0001 margin absorbs float drift. With FrameTime 1/30 and 1 second, t after 30
            // frames can be 0.99999, which would otherwise run a 31st frame.
            for (float t = 0; t < seconds - 0.0001f && !Over; t += Engine.FrameTime)
            {
                Engine.Frame();
                if (realTime && inStep)
                {
                    // Time simulated by the end of this frame minus real time spent. At FrameTime
                    // 0.02, frame 3 ends at 0.06; if 0.045 s has passed it sleeps 0.015 s. A slow
                    // frame gives no sleep.
                    var ahead = t + Engine.FrameTime - clock.Elapsed.TotalSeconds;
                    if (ahead > 0)
                    {
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
                    }
                }
            }
        }

        // PATH is name/child/child, a child being a name or an index; the first name is any object of the scene.
        public static GameObject Find(string path)
        {
            // A root object wins over a nested one with the same name. Any part that is not found
            // makes the result null.
            var parts = path.Split('/');
            var go = Engine.Objects.FirstOrDefault(o => o.name == parts[0] && o.transform.parent == null)
                ?? Engine.Objects.FirstOrDefault(o => o.name == parts[0]);
            foreach (var part in parts.Skip(1))
            {
                if (go == null)
                {
                    break;
                }
                var children = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i)).ToList();
                // A part made of digits is always taken as an index, so a child whose name is a
                // number cannot be reached by name.
                go = int.TryParse(part, out int index)
                    ? (index >= 0 && index < children.Count ? children[index].gameObject : null)
                    : children.FirstOrDefault(c => c.name == part)?.gameObject;
            }
            return go;
        }

        GameObject Found(string path)
        {
            // Prints the miss itself, so callers only return. A null path counts as a miss.
            var go = path == null ? null : Find(path);
            if (go == null)
            {
                output.AppendLine("no object " + path);
            }
            return go;
        }

        /// <summary>
        /// With no path, only the gesture is raised, at screen centre. An object that is inactive
        /// or has no enabled Collider2D gets nothing, as a real touch would not reach it.
        /// </summary>
        void Tap(string path)
        {
            GameObject go = null;
            if (path != null)
            {
                go = Found(path);
                if (go == null)
                {
                    return;
                }
                if (!go.activeInHierarchy)
                {
                    output.AppendLine(path + " is inactive: the tap does nothing");
                    return;
                }
                if (!go.GetComponents<Collider2D>().Any(c => c.enabled))
                {
                    output.AppendLine(path + " has no enabled collider: the tap does nothing");
                    return;
                }
            }
            var gesture = new Gesture { pickObject = go, touchCount = 1, position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
            EasyTouch.RaiseTouchStart(gesture);
            if (go != null)
            {
                Engine.Send(go, "OnMouseDown");
            }
            Engine.Frame();
            EasyTouch.RaiseTouchDown(gesture);
            // OnMouseUp is skipped if the frame after OnMouseDown deactivated the object.
            if (go != null && go.activeInHierarchy)
            {
                Engine.Send(go, "OnMouseUp");
            }
            EasyTouch.RaiseTouchUp(gesture);
            Engine.Frame();
        }

        void Swipe(string direction)
        {
            var names = new[] { "left", "right", "up", "down" };
            int index = Array.IndexOf(names, direction);
            if (index < 0)
            {
                output.AppendLine("swipe left|right|up|down");
                return;
            }
            // SwipeType.Left plus the index picks the value, so names must stay in SwipeType's
            // order starting at Left.
            EasyTouch.RaiseSwipeEnd(new Gesture { touchCount = 1, swipe = EasyTouch.SwipeType.Left + index });
            Engine.Frame();
        }

        // A finger pressed mid-screen, moved a quarter of the screen up or down over half a second, and lifted.
        void Drag(int direction)
        {
            // y = height × (0.5 + direction × step / 60), so step 15 ends at 0.25 or 0.75 of the
            // screen height.
            Gesture At(int step) => new Gesture { touchCount = 1, position = new Vector2(Screen.width / 2f, Screen.height * (0.5f + direction * step / 60f)) };
            EasyTouch.RaiseTouchStart(At(0));
            for (int step = 1; step <= 15; step++)
            {
                Engine.Frame();
                EasyTouch.RaiseTouchDown(At(step));
            }
            // The lift is at the last position so the drag ends where it moved to.
            EasyTouch.RaiseTouchUp(At(15));
            Engine.Frame();
        }

        // The animation events that the missing clips would send, and the states they would enter (Animator.Play).
        void Event(string path, string method, string arg)
        {
            var go = Found(path);
            if (go == null)
            {
                return;
            }
            bool sent = false;
            foreach (var component in go.GetComponents<Component>())
            {
                // Non-public methods count too. Only the first method of that name is taken, so an
                // overload is never chosen by its arguments.
                var m = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
                if (m == null)
                {
                    continue;
                }
                // ARG goes to the first parameter, the others take their defaults (e.g. Animator.Play's layer and time).
                var args = m.GetParameters().Select((p, i) => i == 0 ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture) : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
                // Every component with the method receives it. Scripts go through Engine.Send,
                // whose result decides whether it counts as sent; other components are invoked
                // directly and always count.
                if (component is MonoBehaviour script)
                {
                    sent |= Engine.Send(script, method, args);
                }
                else
                {
                    m.Invoke(component, args);
                    sent = true;
                }
            }
            if (!sent)
            {
                output.AppendLine(path + " has no script with " + method);
            }
            // A frame runs even when nothing received the call.
            Engine.Frame();
        }

        void Answer(string button)
        {
            if (!UI.Answer(button))
            {
                output.AppendLine("no alert is open");
            }
            Engine.Frame();
        }

        void Show(string path)
        {
            var go = Found(path);
            if (go == null)
            {
                return;
            }
            // "inactive parent" means the object is active itself but an ancestor is not.
            output.AppendLine($"{path}: {(go.activeInHierarchy ? "active" : go.activeSelf ? "inactive parent" : "inactive")}, position {go.transform.localPosition}, {go.transform.childCount} children");
            foreach (var c in go.GetComponents<Component>())
            {
                // Renderer is not a Behaviour, so each type's enabled flag is checked separately.
                var line = "  " + c.GetType().Name + (c is Behaviour b && !b.enabled || c is Renderer r && !r.enabled ? " (disabled)" : "");
                switch (c)
                {
                    case EasyFontTextMesh t:
                        line += ": \"" + t.Text + "\"";
                        break;
                    case Text t:
                        line += ": \"" + t.text + "\"";
                        break;
                    case InputField f:
                        line += ": \"" + f.text + "\"";
                        break;
                    case SpriteRenderer s:
                        line += ": sprite " + (s.sprite?.name ?? "none") + ", " + s.color + (s.sharedMaterial != null ? ", material " + s.sharedMaterial.name : "");
                        break;
                    case Animator a:
                        line += ": state \"" + a.State + "\"" + string.Concat(a.Parameters.Select(p => ", " + p.Key + "=" + p.Value));
                        break;
                    case ParticleSystem p:
                        line += ": emitted " + p.emitted;
                        break;
                }
                output.AppendLine(line);
            }
        }

        void List(string path)
        {
            // With no path, the roots are listed. With a path, Found reports a miss once and the
            // list is then empty.
            var children = path == null
                ? Engine.Objects.Where(o => o.transform.parent == null).Select(o => o.transform).ToList()
                : Enumerable.Range(0, Found(path)?.transform.childCount ?? 0).Select(i => Find(path).transform.GetChild(i)).ToList();
            for (int i = 0; i < children.Count; i++)
            {
                var go = children[i].gameObject;
                // Only MonoBehaviour scripts are named, not built-in components.
                output.AppendLine($"{i} {go.name}{(go.activeSelf ? "" : " (inactive)")} [{string.Join(", ", go.GetComponents<MonoBehaviour>().Select(s => s.GetType().Name))}]");
            }
        }

        void Prefs(IEnumerable<string> keys)
        {
            // With no keys, DefaultIfEmpty gives one null, which expands to every stored key
            // except the _encryption_check companions.
            foreach (var key in keys.DefaultIfEmpty().SelectMany(k => k == null ? PlayerPrefs.Keys.Where(key => !key.EndsWith("_encryption_check")) : new[] { k }).ToList())
            {
                if (EncryptedPlayerPrefs.HasKey(key))
                {
                    output.AppendLine(key + " = " + EncryptedPlayerPrefs.GetString(key));
                }
                else if (PlayerPrefs.HasKey(key) && !PlayerPrefs.HasKey(key + "_encryption_check"))
                {
                    // A non-empty string reading is shown as it is; otherwise the int reading is
                    // shown.
                    output.AppendLine(key + " = " + (PlayerPrefs.GetString(key) is var s && s != "" ? s : PlayerPrefs.GetInt(key).ToString()));
                }
                else
                {
                    output.AppendLine(key + " is not set");
                }
            }
        }
    }
}
