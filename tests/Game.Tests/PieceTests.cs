/*
 * Buys a piece item in the shop, takes it from the mail, and exchanges it for gold from the
 * mailbox's inventory tab. It then checks that the gold rose by the exchanged count times the
 * table's exchange rate. Each step taps a screen and then settles before the next screen or value
 * is read.
 */
using System.Linq;
using System.Reflection;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Player pieces: bought in the shop, taken from the mail, exchanged for gold in the
    /// mailbox's inventory, with the taps a person makes.
    /// </summary>
    public class PieceTests
    {
        [Fact]
        public void PiecesTakenFromTheMailAreExchangedForGold()
        {
            Lobby.Enter();
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnShop));
            Assert.True(Person.WaitFor(() => Person.Screen<ShopPopUpUI>() != null, 5), "no shop: " + Person.Shown());
            Lobby.Settle();
            Person.Tap<ShopPopUpUI>(nameof(ShopPopUpUI.OnClick_Toggle_3));   // the item tab
            Lobby.Settle();
            // The shop row is found by its goods' item UID instead of by position, so tab order
            // does not matter.
            ElementShop row = Host.ActiveBehaviours().OfType<ElementShop>().First(e => e.goodsData.itemUID == GameServer.PieceHandlers.ITEM_PIECE);
            Host.Post(() => row.OnClick_ShopElement());
            Person.Wait(1);
            Person.Tap<ShopProductUI>(nameof(ShopProductUI.OnClick_Buy));
            Lobby.Settle();
            Person.Tap<MainBottomUI>(nameof(MainBottomUI.OnLeftClick));   // the shop's back button
            Person.Wait(1);

            Lobby.Open(nameof(MainMenuSceneUI.OnMail), "MailBoxScene");
            // maildata is a non-public instance field, so reflection is the only way to match a
            // mail row to its item UID.
            FieldInfo mail = typeof(MailListItem).GetField("maildata", BindingFlags.NonPublic | BindingFlags.Instance);
            MailListItem item = Host.ActiveBehaviours().OfType<MailListItem>().First(m => ((MailData)mail.GetValue(m)).nItemUID == GameServer.PieceHandlers.ITEM_PIECE);
            Host.Post(() => item.OnReceive());
            Lobby.Settle();
            ItemData pieces = Singleton<ItemManager>.Inst.GetItemByItemID(GameServer.PieceHandlers.ITEM_PIECE);
            Assert.NotNull(pieces);

            // The inventory tab, the pieces' icon; Use asks, OK exchanges.
            Person.Tap<MailBoxSceneUI>(nameof(MailBoxSceneUI.OnInven));
            Lobby.Settle();
            Person.Tap<InventoryGroupUI>(nameof(InventoryGroupUI.OnSelect), pieces);
            // Read before the Use tap, because the exchange changes the stack. With 3 pieces,
            // count is 3; with 25, only 10 are counted.
            int count = System.Math.Min(10, pieces.nStackCount);
            long gold = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
            Person.Tap<InventoryGroupUI>(nameof(InventoryGroupUI.OnUse));
            Person.Wait(1);
            Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnOk));
            Lobby.Settle();
            // With count 3 and a table value of 50, the expected gold is the old gold plus 150.
            Assert.Equal(gold + count * GameCommonTBL.GetData(GameCommonData.PieceExchangeGold), Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT));
            Lobby.Home();
        }
    }
}
