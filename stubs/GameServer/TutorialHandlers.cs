// Stand-in for the game server: the tutorials an account has done (TutorialInfoTBL.TYPE ids 1-4).
// Each reply follows the client's reader field by field.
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

        /// <summary>Marks tutorial id done; the login's count is the number of ids done.</summary>
        public static void Complete(Account a, int id)
        {
            if (id < 1 || id > 7) return;
            a.tutorialDone |= (byte)(1 << id);
            byte n = 0;
            for (int i = 1; i <= 7; ++i) if ((a.tutorialDone & (1 << i)) != 0) ++n;
            a.tutorialCompleteCount = n;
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
