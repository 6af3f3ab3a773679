// Stand-in for the game server: small requests of several jobs (tutorial).
// Each reply follows the client's reader field by field.
using Net;

namespace GameServer
{
    public static class MiscHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE, OnTutorialComplete);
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
