using System.Linq;
using System.Reflection;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Logo to login: the logo sequence runs and loads LoginScene, whose login states
    /// then reach the game server connection.
    /// </summary>
    public class LogoLoginTests
    {
        [Fact]
        public void LogoLoadsLoginAndLoginReachesServerConnect()
        {
            Person.Start();
            Assert.True(Person.WaitFor(() => Person.loaded.Contains("LoginScene"), 20), "stayed on " + Person.Shown());
            Assert.Equal(new[] { "LogoScene", "LoginScene" }, Person.loaded.Take(2));
            if (Person.Scene != "LoginScene")
            {
                // An earlier test went on: only the account login leads out of LoginScene, and it
                // reached the game server.
                Assert.Contains(Person.loaded[2], new[] { "TeamCreateScene", "MainMenuScene" });
                Assert.True(Net.GServer.isLogin, "left the login screen without the server's login");
                return;
            }

            var login = Person.Screen<LoginScene>();
            var states = (TStateManager<LoginSceneSeq>)typeof(LoginScene)
                .GetField("loginStateMgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login);
            // The login states start 3 seconds after the scene starts.
            Person.WaitFor(() => states.currentState >= LoginSceneSeq.ServerConnect, 20);
            LoginSceneSeq reached = states.currentState == LoginSceneSeq.Error ? states.previousState : states.currentState;
            Assert.True(reached >= LoginSceneSeq.ServerConnect && states.currentState != LoginSceneSeq.Error,
                "login stopped at " + reached + (states.currentState == LoginSceneSeq.Error ? " with an error" : ""));
        }

        /// <summary>While the server is closed for maintenance (a file "maintenance" in its data
        /// folder, as its operator leaves it), a start ends in the break scene, whose box tells the
        /// maintenance text of the server config.</summary>
        [Fact]
        public void AStartDuringMaintenanceShowsTheMaintenanceText()
        {
            Person.Start();
            string flag = System.IO.Path.Combine(System.IO.Directory.CreateDirectory(GameServer.ServerHost.DataDirectory()).FullName, "maintenance");
            System.IO.File.WriteAllText(flag, "");
            string shown;
            try { shown = Person.Run("wait 20;scene;show MessageBoxUI;quit"); }
            finally { System.IO.File.Delete(flag); }
            // the config beside the player, read as the client reads it
            var config = LitJson.JsonMapper.ToObject<Garlania.Service.Patch.ServerConfigJson>(
                System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "server_config.json")));
            Assert.Contains("scene: BreakScene", shown);
            Assert.Contains("MessageBox/Message: " + config.GetConfig(config.selected_config).maintenanceMessage + "\n", shown);
        }

        /// <summary>With an update required (the market config's mustUpdate at the app's version), a
        /// start shows the update box and stays on the login screen: it goes on to no server login.</summary>
        [Fact]
        public void AMandatoryUpdateStopsTheStartAtItsBox()
        {
            string market = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "market_config.json"), text = System.IO.File.ReadAllText(market);
            System.IO.File.WriteAllText(market, text.Replace("\"mustUpdate\": \"\", \"mustUpdateMessage\": \"\"", "\"mustUpdate\": \"" + UnityEngine.Application.version + "\", \"mustUpdateMessage\": \"Update the app\""));
            string shown;
            try { shown = Person.Restart("update", "wait 20;show MessageBoxUI;click LoginSceneUI.OnClick_EnterGame;wait 5;scene;quit", out _, false); }
            finally { System.IO.File.WriteAllText(market, text); }
            Assert.Contains("MessageBox/Message: Update the app\n", shown);
            Assert.DoesNotContain("scene: TeamCreateScene", shown);
        }
    }
}
