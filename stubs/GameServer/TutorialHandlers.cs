// Stand-in for the game server: the tutorials an account has done (TutorialInfoTBL.TYPE ids 1-4).
// Each reply follows the client's reader field by field.
using System.Collections.Generic;
using Net;

namespace GameServer
{
    public static class TutorialHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO, OnTutorialInfo);
            server.On(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE, OnTutorialComplete);
        }

        /// <summary>Marks tutorial id done; the login's count is the number of ids done. The first time
        /// an id is done its TutorialInfoTBL reward goes to the mailbox, and once every tutorial is done
        /// TutorialCompleteRewardTBL's reward too (its last row, as the options' tutorial list shows it).</summary>
        public static void Complete(Account a, int id)
        {
            if (id < 1 || id > 7) return;
            bool first = (a.tutorialDone & (1 << id)) == 0;
            a.tutorialDone |= (byte)(1 << id);
            byte n = 0;
            for (int i = 1; i <= 7; ++i) if ((a.tutorialDone & (1 << i)) != 0) ++n;
            a.tutorialCompleteCount = n;
            string[] row = Tables.Row("TutorialInfoTBL", id);
            if (!first || row == null) return;
            MailHandlers.Send(a, ShopHandlers.MAIL_SHOP, Tables.Int(row, 2), Tables.Int(row, 3), "");
            List<string[]> all = Tables.Rows("TutorialCompleteRewardTBL");
            if (all.Count > 0 && Tables.Rows("TutorialInfoTBL").TrueForAll(x => (a.tutorialDone & (1 << Tables.Int(x, 0))) != 0))
            {
                MailHandlers.Send(a, ShopHandlers.MAIL_SHOP, Tables.Int(all[all.Count - 1], 0), Tables.Int(all[all.Count - 1], 1), "");
            }
        }

        /// <summary>The team is made: its byte is 1 when the tutorial match was played (id 1).</summary>
        public static void OnTeamCreate(Account a, byte tutorial)
        {
            if (tutorial != 0) Complete(a, 1);
        }

        /// <summary>A_TUTORIAL_USER_INFO: count, then each id done.</summary>
        static void OnTutorialInfo(ClientSession s, PacketRead r)
        {
            byte done = s.account != null ? s.account.tutorialDone : (byte)0;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TUTORIAL_USER_INFO);
            w.Serialize(s.account != null ? s.account.tutorialCompleteCount : (byte)0);
            for (int i = 1; i <= 7; ++i) if ((done & (1 << i)) != 0) w.Serialize((byte)i);
            s.Send(w);
        }

        /// <summary>A_TUTORIAL_COMPLETE: result, then the id done (1 when there is no team yet or the id is unknown).</summary>
        static void OnTutorialComplete(ClientSession s, PacketRead r)
        {
            byte tutorialID = r.ReadByte();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TUTORIAL_COMPLETE);
            if (s.account == null || !s.account.teamCreated || tutorialID < 1 || tutorialID > 7)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            Complete(s.account, tutorialID);
            w.Serialize((byte)0);
            w.Serialize(tutorialID);
            s.Answer(w);
        }
    }
}
