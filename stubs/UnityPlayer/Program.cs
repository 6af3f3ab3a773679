// The host's part of Unity: starts the game server stand-in, loads the first scene (LogoScene),
// runs frames, prints each scene it loads and each UI that opens, and reads typed commands that
// act as taps:
//   click Type.Method   call that public method on the active component of class Type
//                       (values after it are passed as the method's parameters; Type@Name takes
//                       the one on the object Name or under it, Type#N the Nth, when there are several)
//   show Type           print the label texts under the active component of class Type
//   type TEXT           set the text of the focused input field (else the first of the last opened screen)
//   tap                 tap the screen away from the widgets (the left button down for a frame)
//   key KEY             press a key of the device for one frame (key Escape: the back key)
//   wait N              run N seconds of game frames (a frame holds while a request awaits its reply)
//   scene               print the loaded scene and the active UI components
//   quit                stop
// Options: --commands "wait 3;scene;quit" | --commands-file PATH (instead of standard input),
//          --frames N | --seconds S (upper bound on the frames run), --tail S (seconds run after
//          the commands end or standard input closes; default 3).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Internal;
using UnityEngine.SceneManagement;

namespace UnityPlayer
{
    public static class Program
    {
        const string FirstScene = "LogoScene";

        static long s_FrameLimit = long.MaxValue;
        static long s_Frames;
        static readonly HashSet<MonoBehaviour> s_ShownUI = new HashSet<MonoBehaviour>(ReferenceEqualityComparer.Instance);

        public static int Main(string[] args)
        {
            List<string> commands = null;
            float tail = 3f;
            s_FrameLimit = long.MaxValue;
            s_Frames = 0;
            s_ShownUI.Clear();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (a)
                {
                    case "--commands": commands = Split(next ?? ""); i++; break;
                    case "--commands-file": commands = File.ReadAllLines(next).ToList(); i++; break;
                    case "--frames": s_FrameLimit = long.Parse(next, CultureInfo.InvariantCulture); i++; break;
                    case "--seconds": s_FrameLimit = (long)Math.Round(ParseFloat(next) / Host.FrameTime); i++; break;
                    case "--tail": tail = ParseFloat(next); i++; break;
                    default:
                        Console.WriteLine("usage: UnityPlayer [--commands \"cmd;cmd\"] [--commands-file PATH] [--frames N] [--seconds S] [--tail S]");
                        return 2;
                }
            }

            HoldForReplies();
            try { GameServer.ServerHost.EnsureRunning(); }
            catch (Exception e) { Console.WriteLine("player: the game server did not start: " + e.Message); }

            Type first = Host.FindType(FirstScene);
            if (first == null || !typeof(MonoBehaviour).IsAssignableFrom(first))
            {
                Console.WriteLine("player: the " + FirstScene + " class is not in the build yet");
                return 0;
            }

            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onScene = (scene, mode) => Console.WriteLine("scene: " + scene.name);
            Action onFrame = () => { s_Frames++; ReportNewUI(); };
            SceneManager.sceneLoaded += onScene;
            Host.FrameEnded += onFrame;

            try
            {
                SceneManager.LoadScene(FirstScene);
                Frame();
                if (commands != null)
                {
                    foreach (string c in commands)
                        if (!Execute(c) || Stopped) return Finish();
                }
                else if (Assembly.GetEntryAssembly() == typeof(Program).Assembly)
                {
                    // Standard input is read only when this is the program that was started (a
                    // test that calls Main has nobody typing).
                    RunStandardInput();
                    if (Stopped) return Finish();
                }
                Run(tail);
                return Finish();
            }
            catch (Exception e)
            {
                Console.WriteLine("player: " + e);
                return 1;
            }
            finally
            {
                SceneManager.sceneLoaded -= onScene;
                Host.FrameEnded -= onFrame;
            }
        }

        /// <summary>Each frame holds (up to the engine's BusyWaitMs on the clock) while a request
        /// awaits its reply: one of the game's request locks holds (for its lockTimeout at most) and
        /// nothing is received yet to hand on. So a typed wait does not run past an answer.</summary>
        static void HoldForReplies()
        {
            var locks = (Dictionary<int, double>)typeof(Net.Packet).GetField("locks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var clock = (System.Diagnostics.Stopwatch)typeof(Net.Packet).GetField("clock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo received = typeof(Net.NetworkManager).GetField("mainQueue", BindingFlags.NonPublic | BindingFlags.Instance);
            Host.AddBusyCheck(() =>
            {
                lock (locks)
                    if (!locks.Values.Any(t => clock.Elapsed.TotalSeconds - t < Net.Packet.lockTimeout)) return false;
                return ((ConcurrentQueue<Action>)received.GetValue(Singleton<Net.NetworkManager>.Inst)).IsEmpty;
            });
        }

        static bool Stopped => Host.QuitRequested || s_Frames >= s_FrameLimit;

        static int Finish()
        {
            if (s_Frames >= s_FrameLimit) Console.WriteLine("player: frame limit reached");
            Host.Shutdown();
            return 0;
        }

        static List<string> Split(string s) => s.Split(new[] { ';', '\n' }, StringSplitOptions.None).ToList();
        static float ParseFloat(string s) => float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

        static void Frame()
        {
            if (!Stopped) Host.Step();
        }

        static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Host.FrameTime));
            for (int i = 0; i < frames && !Stopped; i++) Host.Step();
        }

        /// <summary>Runs frames (at the pace of real time) while no line is typed; each line is a
        /// command. Returns when input ends or the player is told to quit.</summary>
        static void RunStandardInput()
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                }
                catch (Exception) { }
                lines.CompleteAdding();
            }) { IsBackground = true, Name = "stdin" };
            reader.Start();

            int savedSleep = Host.FrameSleepMs;
            try
            {
                while (!Stopped)
                {
                    if (lines.TryTake(out string line))
                    {
                        Host.FrameSleepMs = savedSleep;
                        if (!Execute(line)) return;
                        continue;
                    }
                    if (lines.IsCompleted) return;
                    // Nobody typed: the screen keeps running at real-time pace.
                    Host.FrameSleepMs = (int)(Host.FrameTime * 1000);
                    Frame();
                }
            }
            finally { Host.FrameSleepMs = savedSleep; }
        }

        /// <summary>One typed command; false when it asks to quit.</summary>
        static bool Execute(string raw)
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            Console.WriteLine("> " + line);
            string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0].ToLowerInvariant())
            {
                case "quit":
                case "exit":
                    return false;
                case "wait":
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0f)
                    {
                        Console.WriteLine("wait: give the seconds, e.g. wait 2");
                        return true;
                    }
                    Run(s);
                    return true;
                case "scene":
                    PrintScene();
                    return true;
                case "click":
                    // The tap is handled inside the next frame, as Unity delivers input.
                    Host.Post(() => Click(arg));
                    Frame();
                    return true;
                case "tap":
                    // A tap on the screen away from the widgets (skips an intro or turn screen).
                    Host.Post(Input.Tap);
                    Frame();
                    return true;
                case "show":
                    ShowLabels(arg);
                    return true;
                case "type":
                    Host.Post(() => TypeText(arg));
                    Frame();
                    return true;
                case "key":
                    // A key of the device pressed for one frame (Escape: the back key).
                    if (!Enum.TryParse(arg, true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key))
                    {
                        Console.WriteLine("key: give a key, e.g. key Escape");
                        return true;
                    }
                    Host.Post(() => Input.PressKey(key));
                    Frame();
                    return true;
                default:
                    Console.WriteLine("commands: click Type.Method | type TEXT | tap | key KEY | show Type | wait N | scene | quit");
                    return true;
            }
        }

        static void Click(string target)
        {
            Input.Touch();   // the finger on the button is a touch on the screen in this frame
            int dot = target.LastIndexOf('.');
            if (dot <= 0 || dot == target.Length - 1)
            {
                Console.WriteLine("click: give Type.Method, e.g. click LoginSceneUI.OnStart");
                return;
            }
            // "Type.Method arg ..." passes the values an EventDelegate's parameters would carry.
            string[] words = target.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            target = words[0];
            dot = target.LastIndexOf('.');
            if (dot <= 0 || dot == target.Length - 1)
            {
                Console.WriteLine("click: give Type.Method, e.g. click LoginSceneUI.OnStart");
                return;
            }
            string[] given = words.Skip(1).ToArray();
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            MonoBehaviour comp = Host.FindActive(typeName);
            if (comp == null)
            {
                Console.WriteLine("click: no active " + typeName);
                return;
            }
            MethodInfo method = null;
            object[] args = null;
            foreach (MethodInfo m in comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                         .Where(m => m.Name == methodName && !m.IsGenericMethodDefinition)
                         .OrderBy(m => m.GetParameters().Length))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (given.Length > 0)
                {
                    if (ps.Length < given.Length || !ps.Skip(given.Length).All(p => p.IsOptional)) continue;
                    try
                    {
                        args = ps.Select((p, i) => i < given.Length ? ConvertArg(given[i], p.ParameterType) : p.DefaultValue).ToArray();
                        method = m;
                        break;
                    }
                    catch (Exception) { continue; }
                }
                if (ps.All(p => p.IsOptional))
                {
                    method = m;
                    args = ps.Select(p => p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray();
                    break;
                }
                if (ps.Length == 1 && ps[0].ParameterType == typeof(GameObject))
                {
                    method = m;
                    args = new object[] { comp.gameObject };
                    break;
                }
            }
            if (method == null)
            {
                Console.WriteLine("click: " + comp.GetType().Name + " has no public method " + methodName + " that a button can call");
                return;
            }
            try { method.Invoke(comp, args); }
            catch (TargetInvocationException e) { UnityEngine.Debug.LogException(e.InnerException ?? e); }   // the game's own global Debug drops exceptions
        }

        /// <summary>What the screen reads: the text of each label with text under the active Type.</summary>
        static void ShowLabels(string typeName)
        {
            MonoBehaviour comp = Host.FindActive(typeName);
            if (comp == null)
            {
                Console.WriteLine("show: no active " + typeName);
                return;
            }
            foreach (UILabel l in comp.GetComponentsInChildren<UILabel>(false))
                if (!string.IsNullOrEmpty(l.text)) Console.WriteLine("  " + Host.PathOf(l.gameObject) + ": " + l.text);
        }

        static object ConvertArg(string v, Type t)
        {
            if (t.IsEnum) return Enum.Parse(t, v, true);
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        /// <summary>The person types into the focused input field (UIInput.selection), or else the
        /// first one of the last opened screen (a popup's, over the screen behind it), as the on-screen keyboard would.</summary>
        static void TypeText(string text)
        {
            List<UIInput> open = Host.ActiveBehaviours().OfType<UIInput>().ToList();
            UIInput top = open.LastOrDefault();
            UIInput input = UIInput.selection != null && UIInput.selection.isActiveAndEnabled ? UIInput.selection : open.FirstOrDefault(i => i.transform.parent == top.transform.parent);
            if (input == null)
            {
                Console.WriteLine("type: no active input field");
                return;
            }
            input.value = text;
            Console.WriteLine("type: " + Host.PathOf(input.gameObject) + " = " + input.value);
        }

        static bool IsUI(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (t.Name.EndsWith("UI", StringComparison.Ordinal) || t.Name.EndsWith("Scene", StringComparison.Ordinal)) return true;
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.Name == "UIBase") return true;
            return false;
        }

        static void PrintScene()
        {
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (MonoBehaviour mb in Host.ActiveBehaviours().Where(IsUI))
                Console.WriteLine("  " + mb.GetType().Name + " (" + Host.PathOf(mb.gameObject) + ")");
        }

        /// <summary>Prints each UI component that became active since the last frame.</summary>
        static void ReportNewUI()
        {
            List<MonoBehaviour> active = Host.ActiveBehaviours().Where(IsUI).ToList();
            HashSet<MonoBehaviour> now = new HashSet<MonoBehaviour>(active, ReferenceEqualityComparer.Instance);
            s_ShownUI.RemoveWhere(mb => !now.Contains(mb));
            foreach (MonoBehaviour mb in active)
                if (s_ShownUI.Add(mb))
                    Console.WriteLine("ui: " + mb.GetType().Name + " (" + Host.PathOf(mb.gameObject) + ")");
        }
    }
}
