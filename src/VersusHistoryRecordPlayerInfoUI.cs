/*
 * A panel whose Init and Clear defer to UIBase and whose Apply takes no data.
 */
using UnityEngine;

public class VersusHistoryRecordPlayerInfoUI : UIBase
{
    #region CALLBACK
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    public void Apply()
    {

    }
}
