// Publisher SDK (stand-in): one choice offered when a channel account is already tied to another
// player. It sits beside ChannelConnectOptionType, which it uses; the stand-in in stubs/DraveLio
// never offers one, as no channel can be tied on this machine.
namespace DraveLio
{
    public class ChannelConnectOption
    {
        public ChannelConnectOptionType Type { get; private set; }
        public string PlayerID { get; private set; }
        public int ChannelCode { get; private set; }
        public string ChannelID { get; private set; }

        public ChannelConnectOption(ChannelConnectOptionType type, string playerID, int channelCode, string channelID)
        {
            Type = type;
            PlayerID = playerID;
            ChannelCode = channelCode;
            ChannelID = channelID;
        }

        public override string ToString()
        {
            return "[ChannelConnectOption] Type(" + Type + "), PlayerID(" + PlayerID + "), ChannelCode(" + ChannelCode + "), ChannelID(" + ChannelID + ")";
        }
    }
}
