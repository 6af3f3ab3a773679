/*
 * Declares one call that sends a game log: two int ids, a string and a key/value dictionary.
 */
using System;
using System.Collections.Generic;

namespace DraveLio
{
    public interface ILog
    {
        void SendGameLog( int logId, int detailId, String pcSeq, Dictionary<string, object> logDataDic );
    }
}
