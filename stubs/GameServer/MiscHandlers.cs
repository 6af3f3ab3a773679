// Stand-in for the game server: small requests of several jobs (tutorial, the options' push settings).
// Each reply follows the client's reader field by field.
using Net;

namespace GameServer
{
    public static class MiscHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE, OnTutorialComplete);
            server.On(PROTOCOL_TYPE.N_UPDATE_USER_PUSH_OPTION, OnPushOption);
        }

        /// <summary>Keeps the push settings the options screen changed (no answer).</summary>
        static void OnPushOption(ClientSession s, PacketRead r)
        {
            byte option = r.ReadByte();
            bool night = r.ReadBoolean();
            if (s.account == null || !s.account.teamCreated)
            {
                return;
            }
            s.account.pushOption = option;
            s.account.pushNight = night;
            s.Save();
        }

        /// <summary>Records the tutorial step as done; 1 when there is no team yet.</summary>
        static void OnTutorialComplete(ClientSession s, PacketRead r)
        {
            byte tutorialID = r.ReadByte();
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TUTORIAL_COMPLETE);
            if (s.account == null || !s.account.teamCreated)
            {
                w.Serialize((byte)1);
                s.Send(w);
                return;
            }
            if (tutorialID >= s.account.tutorialCompleteCount)
            {
                s.account.tutorialCompleteCount = (byte)(tutorialID + 1);
            }
            w.Serialize((byte)0);
            w.Serialize(tutorialID);
            s.Send(w);
            s.Save();
        }
    }
}
