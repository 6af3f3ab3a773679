using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Team management (issue 23): equipment combine and staff switch, each from the team
    /// management lobby with its result on the server's account, and the refusal when the server
    /// finds too little gold.
    /// </summary>
    public class EquipStaffTests
    {
        /// <summary>The test's account on the running server stand-in.</summary>
        static GameServer.Account Account() => Lobby.Account;

        static void OpenScreen(TeamManageSubScene.Type screen)
        {
            Lobby.Open(nameof(MainMenuSceneUI.OnTeamManageMent), "TeamManageScene");
            Person.Tap<TeamManageLobbySceneUI>(nameof(TeamManageLobbySceneUI.OnClickSceneType), screen);
            Lobby.Settle();
        }

        /// <summary>The combine tab with three pitcher pieces no card wears tapped in its list (the
        /// batter pieces are left to the equip test), and the combine button and its question's OK.</summary>
        static List<EquipBase> Combine()
        {
            OpenScreen(TeamManageSubScene.Type.EquipUpgrade);
            Person.Tap<EquipUpgradeTabUI>(nameof(EquipUpgradeTabUI.OnClickCombineTab));
            Lobby.Settle();
            List<EquipSelectEquipInfoItemUI> items = UnityEngine.Internal.Host.ActiveBehaviours().OfType<EquipSelectEquipInfoItemUI>()
                .Where(u => u.isActiveAndEnabled && u.equipBase != null && u.equipBase.isPitcher && !u.equipBase.isEquip).Take(3).ToList();
            Assert.True(items.Count == 3, "no three pieces to combine: " + Person.Shown());
            foreach (EquipSelectEquipInfoItemUI item in items) UnityEngine.Internal.Host.Post(() => item.OnClickEquipSelect());
            Person.Wait(1);
            Person.Tap<EquipCombineUI>(nameof(EquipCombineUI.OnCombine));
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            return items.ConvertAll(u => u.equipBase);
        }

        [Fact]
        public void CombineTurnsThreePiecesIntoANewOne()
        {
            Lobby.Enter();
            long point = Account().point;
            int count = Account().equipment.Count;
            List<EquipBase> used = Combine();
            Assert.Equal(count - 2, Account().equipment.Count);
            Assert.DoesNotContain(Account().equipment, e => used.Exists(u => u.uniqueID == e.uniqueID));
            // three grade 1 pieces add up to the first ItemMixTBL row: 1000 gold, a grade 1 or 2 piece
            GameServer.Equip made = Account().equipment.OrderBy(e => e.uniqueID).Last();
            Assert.Equal(point - 1000, Account().point);
            Assert.Equal(Account().point, Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            Assert.Equal(made.itemID, Singleton<EquipManager>.Inst.FindEquip(made.uniqueID).itemID);
            Assert.InRange(Singleton<EquipManager>.Inst.FindEquip(made.uniqueID).grade, 1, 2);
            Assert.All(used, u => Assert.Null(Singleton<EquipManager>.Inst.FindEquip(u.uniqueID)));
            Lobby.Home();
        }

        [Fact]
        public void CombineWithTooLittleGoldIsRefusedWithItsMessage()
        {
            Lobby.Enter();
            GameServer.Account a = Account();
            long point = a.point;
            a.point = 500;   // spent elsewhere: the screen still shows the gold it had
            try
            {
                int count = a.equipment.Count;
                List<EquipBase> kept = Combine();
                Assert.True(Person.Screen<MessageBoxUI>() != null, "no refusal shown: " + Person.Shown());
                Assert.Equal(count, a.equipment.Count);
                Assert.Equal(500, a.point);
                Assert.All(kept, k => Assert.NotNull(Singleton<EquipManager>.Inst.FindEquip(k.uniqueID)));
                Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            }
            finally
            {
                a.point = point;
            }
            Lobby.Home();
        }

        [Fact]
        public void AnExpBallShowsInTheInventoryAndItsUseGoesToThePlayers()
        {
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_EXP_BALL, 3);
            Person.Tap<MailBoxSceneUI>(nameof(MailBoxSceneUI.OnInven));
            Lobby.Settle();
            ItemData ball = Singleton<ItemManager>.Inst.GetItemByItemID(GameServer.ShopHandlers.ITEM_EXP_BALL);
            Assert.Contains(ball, Item.Utility.GetInvenItems(15));   // the inventory's list (all filters on)
            Person.Tap<InventoryGroupUI>(nameof(InventoryGroupUI.OnSelect), ball);
            Person.Tap<InventoryGroupUI>(nameof(InventoryGroupUI.OnUse));
            Assert.True(Person.WaitFor(() => Person.Scene == "TeamManageScene", 10), "the use goes nowhere: " + Person.Shown());
            Lobby.Settle();
            Assert.Equal(TeamManageSubScene.Type.PlayerInven, Person.Screen<TeamManageScene>().curSceneType);
            Lobby.Home();
        }

        [Fact]
        public void StaffSwitchMakesTheStaffAnotherOfItsPosition()
        {
            Lobby.ByMail(GameServer.ShopHandlers.ITEM_CASH, 100);
            Lobby.Home();

            OpenScreen(TeamManageSubScene.Type.StaffInven);
            StaffBase staff = Singleton<StaffManager>.Inst.GetStaffs().First(s => !s.isLock && !s.isTraining);
            int before = staff.staffID;
            long cashBefore = Account().cash;
            Person.Tap<StaffInvenSceneUI>(nameof(StaffInvenSceneUI.OnClickStaffInfo), staff.uniqueID);
            Person.Tap<StaffDetailBoxUI>(nameof(StaffDetailBoxUI.OnClickSwitch));
            Lobby.Settle();
            GameServer.Staff kept = Account().FindStaff(staff.uniqueID);
            Assert.NotEqual(before, staff.staffID);
            Assert.Equal(kept.staffID, staff.staffID);
            Assert.Equal(StaffTBL.GetData(before).position, StaffTBL.GetData(staff.staffID).position);
            Assert.Equal(cashBefore - 100, Account().cash);   // StaffSwitchTBL: 100 cash
            Lobby.Home();
        }
    }
}
