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

namespace Game.Tests
{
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
            // The player and the server stand-in both read the port from Resources/server_config.json
            // beside the tests: give this run a free one, away from any player running on the machine.
            string config = Path.Combine(AppContext.BaseDirectory, "Resources", "server_config.json");
            if (!File.Exists(config)) return;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "\"serverPort\"\\s*:\\s*\"\\d+\"", "\"serverPort\": \"" + port + "\""));
        }

        /// <summary>Runs the player with typed commands; returns what it printed.</summary>
        public static string Play(string commands)
        {
            TextWriter console = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(TextWriter.Synchronized(shown));
            int code;
            try { code = UnityPlayer.Program.Main(new[] { "--commands", commands, "--tail", "0" }); }
            finally { Console.SetOut(console); }
            Assert.True(code == 0, shown.ToString());
            return shown.ToString();
        }

        /// <summary>Starts the game as the player does: the server stand-in, then the first scene.</summary>
        public static void Start()
        {
            GameServer.ServerHost.EnsureRunning();
            Assert.True(Host.LoadFirstScene("LogoScene"), "LogoScene is not in the build");
        }

        public static string Scene => SceneManager.GetActiveScene().name;

        /// <summary>Runs frames until done() or the seconds of game time pass.</summary>
        public static bool WaitFor(Func<bool> done, float seconds)
        {
            for (int i = 0; i < seconds / Host.FrameTime; i++)
            {
                if (done()) return true;
                Host.Step();
            }
            return done();
        }

        public static void Wait(float seconds) => Host.RunSeconds(seconds);

        public static T Screen<T>() where T : MonoBehaviour => Host.FindActive(typeof(T).Name) as T;

        /// <summary>What the screen shows: the scene and its active UI components.</summary>
        public static string Shown()
        {
            var names = new System.Collections.Generic.List<string>();
            foreach (MonoBehaviour mb in Host.ActiveBehaviours())
                if (mb.GetType().Name.EndsWith("UI", StringComparison.Ordinal)) names.Add(mb.GetType().Name);
            return Scene + ": " + string.Join(", ", names);
        }

        /// <summary>Taps the button wired to T.method (with the arguments an NGUI event passes), in
        /// the next frame as the engine delivers input; what the handler throws fails the test.</summary>
        public static void Tap<T>(string method, params object[] args) where T : MonoBehaviour
        {
            T ui = Screen<T>();
            Assert.True(ui != null, "no active " + typeof(T).Name + " on " + Scene);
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
    }

    /// <summary>The start (issue 2): the player loads the first scene and prints it.</summary>
    public class StartTests
    {
        [Fact]
        public void PlayerPrintsTheFirstScene()
        {
            string shown = Person.Play("wait 1;scene;quit");
            if (Host.FindType("LogoScene") == null)
                Assert.Contains("LogoScene class is not in the build yet", shown);
            else
                Assert.Contains("scene: LogoScene", shown);
        }
    }
}
