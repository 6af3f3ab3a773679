// Publisher SDK stand-in: the request for a store's product list.
using System.Text;
using LitJson;

namespace DraveLio
{
    public class SkuData
    {
        private readonly string storeType;
        private readonly string gameCode;
        private readonly string playerId;

        public SkuData(string storeType, string gameCode, string playerId)
        {
            this.storeType = storeType;
            this.gameCode = gameCode;
            this.playerId = playerId;
        }

        public string getStoreType() { return storeType; }

        public string toJSONString()
        {
            StringBuilder sb = new StringBuilder();
            JsonWriter w = new JsonWriter(sb);
            w.WriteObjectStart();
            w.WritePropertyName("storeType");
            w.Write(storeType);
            w.WritePropertyName("gameCode");
            w.Write(gameCode);
            w.WritePropertyName("playerId");
            w.Write(playerId);
            w.WriteObjectEnd();
            return sb.ToString();
        }
    }
}
