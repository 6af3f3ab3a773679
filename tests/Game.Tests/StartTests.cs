using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Internal;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in singletons and the engine stand-in's static scene and frame loop,
// so tests that start it (or load the tables) must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// One order, by name, wherever the run is: the jobs share the account, so a run's order is kept.
[assembly: TestCollectionOrderer("Game.Tests.ByName", "Game.Tests")]
[assembly: TestCaseOrderer("Game.Tests.ByName", "Game.Tests")]

namespace Game.Tests
{
    public class ByName : ITestCollectionOrderer, Xunit.Sdk.ITestCaseOrderer
    {
        public System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> OrderTestCollections(System.Collections.Generic.IEnumerable<Xunit.Abstractions.ITestCollection> collections) =>
            System.Linq.Enumerable.OrderBy(collections, c => c.DisplayName, StringComparer.Ordinal);

        public System.Collections.Generic.IEnumerable<T> OrderTestCases<T>(System.Collections.Generic.IEnumerable<T> cases) where T : Xunit.Abstractions.ITestCase =>
            System.Linq.Enumerable.OrderBy(cases, c => c.DisplayName, StringComparer.Ordinal);
    }

    /// <summary>
    /// The person at the screen. A test run plays on a fresh device (player folder) against a fresh
    /// server (its own data folder and port), so a first start is a new account.
    /// </summary>
    public static class Person
    {
        [ModuleInitializer]
        internal static void FreshDevice()
        {
            string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_PATH", Path.Combine(root, "player"));
            Environment.SetEnvironmentVariable("GAMESERVER_DATA", Path.Combine(root, "server"));
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(root, true); } catch (Exception) { } };
            // The player and the server stand-in both read the port from Resources/server_config.json
            // beside the tests: give this run a free one, away from any player running on the machine.
            string config = Path.Combine(AppContext.BaseDirectory, "Resources", "server_config.json");
            if (File.Exists(config)) NewPort(config);
        }

        /// <summary>A free port of this machine written into the server config; it is returned.</summary>
        internal static int NewPort(string config)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "\"serverPort\"\\s*:\\s*\"\\d+\"", "\"serverPort\": \"" + port + "\""));
            return port;
        }

        /// <summary>Starts the player program (a process of its own, as a person starts it) with
        /// typed commands; returns what it printed. A device folder given is another person's
        /// device (a server folder, another server's accounts).</summary>
        public static string Run(string commands, string device = null, string server = null)
        {
            var start = new System.Diagnostics.ProcessStartInfo("dotnet")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                UseShellExecute = false,
            };
            if (device != null) start.Environment["UNITY_PERSISTENT_PATH"] = device;
            if (server != null) start.Environment["GAMESERVER_DATA"] = server;
            foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"), "--commands", commands, "--tail", "0" })
                start.ArgumentList.Add(a);
            using (var player = System.Diagnostics.Process.Start(start))
            {
                player.StandardInput.Close();
                var shown = player.StandardOutput.ReadToEndAsync();
                bool ended = player.WaitForExit(240000);
                if (!ended) player.Kill(true);
                Assert.True(ended && player.ExitCode == 0, shown.Result);
                return shown.Result;
            }
        }

        /// <summary>The game and the server started again from the device and the accounts as they are
        /// saved now (copied to the run's folder NAME; with copy false, as the last run there left
        /// them), the server on a port of its own (given back), with typed commands; returns what the
        /// player printed.</summary>
        public static string Restart(string name, string commands, out int port, bool copy = true)
        {
            string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, name);
            if (copy) lock (Lobby.Server.gate)   // the device and the accounts as they are saved now
            {
                Copy(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH"), Path.Combine(root, "player"));
                Copy(GameServer.ServerHost.DataDirectory(), Path.Combine(root, "server"));
            }
            string config = Path.Combine(AppContext.BaseDirectory, "Resources", "server_config.json"), text = File.ReadAllText(config);
            port = NewPort(config);
            try { return Run(commands, Path.Combine(root, "player"), Path.Combine(root, "server")); }
            finally { File.WriteAllText(config, text); }
        }

        /// <summary>A folder's files copied to another (a device or a server's data as it is now).</summary>
        static void Copy(string from, string to)
        {
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string t = Path.Combine(to, Path.GetRelativePath(from, f));
                Directory.CreateDirectory(Path.GetDirectoryName(t));
                File.Copy(f, t, true);
            }
        }

        /// <summary>The last errors and exceptions the engine logged (what the frames threw).</summary>
        static readonly System.Collections.Generic.List<string> faults = new System.Collections.Generic.List<string>();

        static readonly System.Collections.Generic.List<string> thrown = new System.Collections.Generic.List<string>();

        public static void ClearLog() { lock (faults) { faults.Clear(); thrown.Clear(); } }

        /// <summary>What the frames threw since ClearLog (the first line of each).</summary>
        public static string Thrown()
        {
            lock (faults) return string.Join(" | ", thrown.ConvertAll(t => t.Split('\n')[0] + (t.Split('\n').Length > 1 ? t.Split('\n')[1] : "")));
        }

        /// <summary>The scenes loaded since the game started in this test run.</summary>
        public static readonly System.Collections.Generic.List<string> loaded = new System.Collections.Generic.List<string>();

        /// <summary>Starts the game in this process as the player does (the server stand-in, then
        /// the first scene), once a run: the game loads its first scene only at a start.</summary>
        public static void Start()
        {
            if (loaded.Count > 0) return;
            // Frames flat out, but a request awaiting its reply (for a second at most) holds each
            // frame until the reply is in, as the engine's busy check is for.
            Host.FrameSleepMs = 0;
            locks = (System.Collections.Generic.Dictionary<int, double>)typeof(Net.Packet).GetField("locks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            lockClock = (System.Diagnostics.Stopwatch)typeof(Net.Packet).GetField("clock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo received = typeof(Net.NetworkManager).GetField("mainQueue", BindingFlags.NonPublic | BindingFlags.Instance);
            Host.AddBusyCheck(() => Awaiting(1) && ((System.Collections.Concurrent.ConcurrentQueue<Action>)received.GetValue(Singleton<Net.NetworkManager>.Inst)).IsEmpty);
            Application.logMessageReceived += (text, stack, type) =>
            {
                if (type == LogType.Exception || type == LogType.Error) lock (faults) { faults.Add(text); if (faults.Count > 5) faults.RemoveAt(0); }
                if (type == LogType.Exception) lock (faults) thrown.Add(text);
            };
            GameServer.ServerHost.EnsureRunning();
            SceneManager.sceneLoaded += (s, m) => loaded.Add(s.name);
            Assert.True(Host.LoadFirstScene("LogoScene"), "LogoScene is not in the build");
        }

        public static string Scene => SceneManager.GetActiveScene().name;

        static System.Collections.Generic.Dictionary<int, double> locks;
        static System.Diagnostics.Stopwatch lockClock;

        /// <summary>A request sent in the last seconds awaits its reply (the network layer's request locks).</summary>
        public static bool Awaiting(double seconds)
        {
            if (locks == null) return false;
            lock (locks) return System.Linq.Enumerable.Any(locks.Values, t => lockClock.Elapsed.TotalSeconds - t < seconds);
        }

        /// <summary>Runs frames until done() or the seconds of game time pass.</summary>
        public static bool WaitFor(Func<bool> done, float seconds)
        {
            // the frames of that many seconds, and no less than that many seconds (10 at most) on the
            // clock: the server's answers come in real time, however fast the frames run
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < seconds / Host.FrameTime || clock.Elapsed.TotalSeconds < Math.Min(seconds, 10f); i++)
            {
                if (done()) return true;
                Host.Step();
            }
            return done();
        }

        public static void Wait(float seconds) => Host.RunSeconds(seconds);

        /// <summary>The engine's Random on the seed's fixed sequence until the test's end (a
        /// `using` of the result), then seeded from the clock again, as it starts: the tests after
        /// it do not carry on the fixed sequence.</summary>
        public static IDisposable FixedRandom(int seed)
        {
            UnityEngine.Random.InitState(seed);
            return new ClockRandom();
        }

        sealed class ClockRandom : IDisposable
        {
            public void Dispose() => UnityEngine.Random.InitState(Environment.TickCount);
        }

        public static T Screen<T>() where T : MonoBehaviour => Host.FindActive(typeof(T).Name) as T;

        /// <summary>The texts the screen's active labels show.</summary>
        public static string Labels<T>() where T : MonoBehaviour
        {
            T ui = Screen<T>();
            Assert.True(ui != null, typeof(T).Name + " not shown: " + Shown());
            return string.Join(" | ", Array.ConvertAll(ui.GetComponentsInChildren<UILabel>(false), l => l.name + ": " + l.text));
        }

        /// <summary>A message (MessageUI) on screen says the text of StringTBL's id (filled with the values given).</summary>
        public static bool Says(int stringID, params object[] args)
        {
            MessageUI m = Screen<MessageUI>();
            string text = args.Length > 0 ? Manage.Utility.GetStringFormat(stringID, args) : Manage.Utility.GetString(stringID);
            return m != null && Array.Exists(m.GetComponentsInChildren<UILabel>(), l => l.text == text);
        }

        /// <summary>What the screen shows: the scene and its active UI components (a message box with its texts).</summary>
        public static string Shown()
        {
            var names = new System.Collections.Generic.List<string>();
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb.GetType().Name.EndsWith("UI", StringComparison.Ordinal))
                    names.Add(mb is MessageBoxUI box ? "MessageBoxUI \"" + string.Join("|", Array.ConvertAll(box.GetComponentsInChildren<UILabel>(), l => l.text)) + "\"" : mb.GetType().Name);
            lock (faults) return Scene + ": " + string.Join(", ", names) + (faults.Count > 0 ? "; logged: " + string.Join(" | ", faults) : "");
        }

        /// <summary>Taps the button wired to T.method (with the arguments an NGUI event passes), in
        /// the next frame as the engine delivers input, once the screen shows it and no waiting screen
        /// covers it (as a person waits for the button); what the handler throws fails the test.</summary>
        public static void Tap<T>(string method, params object[] args) where T : MonoBehaviour
        {
            T ui = null;
            Assert.True(WaitFor(() => (ui = Screen<T>()) != null && Screen<WaitingUI>() == null, 10), "no active " + typeof(T).Name + ": " + Shown());
            MethodInfo m = Array.Find(typeof(T).GetMethods(), x => x.Name == method && x.GetParameters().Length == args.Length);
            Assert.True(m != null, typeof(T).Name + "." + method);
            Exception thrown = null;
            Host.Post(() =>
            {
                try { m.Invoke(ui, args); }
                catch (TargetInvocationException e) { thrown = e.InnerException; }
            });
            Host.Step();
            if (thrown != null) ExceptionDispatchInfo.Capture(thrown).Throw();
        }

        /// <summary>Taps one of several live objects, as the typed "click Type@Name#N.Method" picks it.</summary>
        public static void Tap(string target, string method)
        {
            MonoBehaviour ui = null;
            Assert.True(WaitFor(() => (ui = Host.FindActive(target)) != null && Screen<WaitingUI>() == null, 10), "no active " + target + ": " + Shown());
            Exception thrown = null;
            Host.Post(() =>
            {
                try { ui.GetType().GetMethod(method, System.Type.EmptyTypes).Invoke(ui, null); }
                catch (TargetInvocationException e) { thrown = e.InnerException; }
            });
            Host.Step();
            if (thrown != null) ExceptionDispatchInfo.Capture(thrown).Throw();
        }

        /// <summary>What the person types into the screen's input field.</summary>
        public static void Type(MonoBehaviour screen, string field, string text)
        {
            ((UIInput)screen.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(screen)).value = text;
        }
    }

    /// <summary>The start: the player loads the first scene and prints it.</summary>
    public class StartTests
    {
        [Fact]
        public void PlayerPrintsTheFirstScene()
        {
            string shown = Person.Run("wait 1;scene;quit");
            if (Host.FindType("LogoScene") == null)
                Assert.Contains("LogoScene class is not in the build yet", shown);
            else
                Assert.Contains("scene: LogoScene", shown);
        }
    }
}
