using System.Collections.Generic;

namespace Garlania.Wrapper
{
    /// <summary>
    /// Schedules the game's local notifications (training ends, free goods, free lucky ball)
    /// through the publisher module. A notification is scheduled only while its push type is on
    /// in the player's game push setting. Each slot has its own id, so scheduling again replaces
    /// the earlier notification of that slot.
    /// </summary>
    public class LocalPush
    {
        /// <summary>Notification ids; a slot or goods index is added to the kind's base id.</summary>
        public enum LocalPushID
        {
            None = 0,
            Training = 100,
            StaffTraining = 200,
            Goods = 300,
            LuckyBallFree = 400,
            Draft_Start = 500,
            Draft_Ready,
            Draft_ObtainMax,
            MissionGrow = 600,
        }

        // Option titles of the push types (as the push option box shows them).
        private const int STRING_SHOP = 992013;
        private const int STRING_TRAINING = 992014;
        private const int STRING_LUCKYBALL = 992023;
        private const int STRING_DRAFT = 992027;

        private readonly HashSet<int> sent = new HashSet<int>();

        public void SendTraining(byte slotIndex, int seconds, PlayerBase player)
        {
            string name = (player != null) ? player.name : string.Empty;
            Send(PushType.TRAINING, (int)LocalPushID.Training + slotIndex, STRING_TRAINING, name, seconds);
        }

        public void CancelTraining(byte slotIndex)
        {
            Cancel((int)LocalPushID.Training + slotIndex);
        }

        public void SendStaffTraining(byte slotIndex, int seconds, StaffBase staff, string teamName)
        {
            string name = (staff != null) ? staff.name : string.Empty;
            Send(PushType.TRAINING, (int)LocalPushID.StaffTraining + slotIndex, STRING_TRAINING, teamName + " " + name, seconds);
        }

        public void CancelStaffTraining(byte slotIndex)
        {
            Cancel((int)LocalPushID.StaffTraining + slotIndex);
        }

        /// <summary>Free goods: the notification fires when the goods' cool-down ends.</summary>
        public void SendGoods(GoodsData goods)
        {
            if (goods == null)
                return;
            ItemTBLData item = ItemTBL.GetData(goods.itemUID);
            string name = (item != null) ? item.GetItemName() : string.Empty;
            Send(PushType.SHOP, (int)LocalPushID.Goods + goods.goodsID, STRING_SHOP, name, (int)goods.expireTimer.totalSeconds);
        }

        public void SendLuckyBallFree(int seconds)
        {
            Send(PushType.LUCKYBALL, (int)LocalPushID.LuckyBallFree, STRING_LUCKYBALL, string.Empty, seconds);
        }

        public void SendDraftPush(int seconds, LocalPushID id)
        {
            Send(PushType.DRAFT, (int)id, STRING_DRAFT, string.Empty, seconds);
        }

        public void CancelDraftPush(LocalPushID id)
        {
            Cancel((int)id);
        }

        /// <summary>Step missions have no push type of their own: sent while any game push is on.</summary>
        public void SendMissionPush(int seconds, string msg, LocalPushID id)
        {
            if (seconds <= 0 || !new Bit32Flag(GameSetting.IsPushGame).isActive)
                return;
            Singleton<ServiceModule>.Inst.SendLocalPush((int)id, msg, seconds);
            sent.Add((int)id);
        }

        /// <summary>Cancels every notification this run has scheduled.</summary>
        public void DeleteAll()
        {
            foreach (int id in new List<int>(sent))
                Cancel(id);
        }

        private void Send(PushType type, int id, int titleString, string subject, int seconds)
        {
            if (seconds <= 0 || !new Bit32Flag(GameSetting.IsPushGame).IsActive((int)type))
                return;

            string title = Manage.Utility.GetString(titleString);
            string msg = string.IsNullOrEmpty(subject) ? title : string.Format("{0} : {1}", title, subject);
            Singleton<ServiceModule>.Inst.SendLocalPush(id, msg, seconds);
            sent.Add(id);
        }

        private void Cancel(int id)
        {
            Singleton<ServiceModule>.Inst.CancelLocalPush(id);
            sent.Remove(id);
        }
    }
}
