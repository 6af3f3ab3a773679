// Stand-in for the game server: small requests of several jobs (the options' push settings; the tutorial's are in
// TutorialHandlers).
// Each reply follows the client's reader field by field.
using Net;

namespace GameServer
{
    public static class MiscHandlers
    {
        public static void Register(Server server)
        {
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
    }
}
