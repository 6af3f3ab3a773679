using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The device's back key: Escape pressed for a frame (the player's "key
    /// Escape"), which g_AppManager.Update turns into AppMaster.OnBack.
    /// </summary>
    public class BackKeyTests
    {
        static void Escape()
        {
            // a message up holds the back key until it closes (MessageUI.Shuts), as for a person
            Assert.True(Person.WaitFor(() => Person.Screen<MessageUI>() == null, 10), "a message stays: " + Person.Shown());
            Host.Post(() => Input.PressKey(KeyCode.Escape));
            Lobby.Settle();   // the screen it goes back to has its answer
        }

        /// <summary>From the inventory, opened from team management's own lobby, back goes one
        /// screen: to team management's lobby, then to the game's lobby.</summary>
        [Fact]
        public void EscapeFromASubScreenGoesBackOneScreen()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.PlayerInven);
            Lobby.Settle();
            Assert.NotNull(Person.Screen<PlayerInvenSceneUI>());

            Escape();
            Assert.True(Person.Scene == "TeamManageScene" && Person.Screen<PlayerInvenSceneUI>() == null
                && Person.Screen<TeamManageLobbySceneUI>() != null, "not back one screen: " + Person.Shown());

            Escape();
            Assert.True(Person.WaitFor(() => Person.Scene == "MainMenuScene", 10), "not back in the lobby: " + Person.Shown());
            Assert.True(Person.Thrown() == "", "the screen threw: " + Person.Thrown());
        }

        /// <summary>In the lobby back asks whether to leave the game; with the box open, back
        /// closes the box first (as its cancel) and the game stays.</summary>
        [Fact]
        public void EscapeInTheLobbyOpensTheExitBox()
        {
            Lobby.Enter();
            Escape();
            Assert.True(Person.Screen<MessageBoxUI>() != null, "no exit box: " + Person.Shown());

            Escape();
            Assert.True(Person.Screen<MessageBoxUI>() == null && Person.Scene == "MainMenuScene", "the box stays: " + Person.Shown());
        }

        /// <summary>With the chain goods box over the shop, back closes the box on top,
        /// then the shop under it.</summary>
        [Fact]
        public void EscapeClosesTheBoxOnTopBeforeTheScreenUnderIt()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            if (Person.Screen<ChainGoodsBoxUI>() == null) Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_ChainGoods));
            Assert.True(Person.WaitFor(() => Person.Screen<ChainGoodsBoxUI>() != null, 5), "no chain goods box: " + Person.Shown());

            Escape();
            Assert.True(Person.Screen<ChainGoodsBoxUI>() == null && Person.Screen<ShopPopUpUI>() != null, "not the box on top closed: " + Person.Shown());
            Escape();
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() == null, 5), "the shop stays: " + Person.Shown());
        }

        /// <summary>With the staff switch box opened over the staff's detail box (listed before it in
        /// UI), back closes the switch box on top, then the detail box.</summary>
        [Fact]
        public void EscapeClosesTheBoxOpenedLastFirst()
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), TeamManageSubScene.Type.StaffInven);
            Lobby.Settle();
            Person.Tap<StaffInvenSceneUI>(nameof(StaffInvenSceneUI.OnClickStaffInfo), Singleton<StaffManager>.Inst.GetStaffs()[0].uniqueID);
            Person.Tap<StaffDetailInfoUI>(nameof(StaffDetailInfoUI.OnClickSwitchOpen));
            Assert.True(Person.Screen<StaffSwitchBoxUI>() != null && Person.Screen<StaffDetailBoxUI>() != null, "no switch box over the detail: " + Person.Shown());

            Escape();
            Assert.True(Person.Screen<StaffSwitchBoxUI>() == null && Person.Screen<StaffDetailBoxUI>() != null, "not the box on top closed: " + Person.Shown());
            Escape();
            Assert.True(Person.Screen<StaffDetailBoxUI>() == null && Person.Screen<StaffInvenSceneUI>() != null, "the detail box stays: " + Person.Shown());
            Lobby.Home();
        }
    }
}
