/*
 * Homerun event keyed by a special-ball group id. It is active only when the special-ball table
 * instance exists and has data for that group, whatever isValid says.
 */
using UnityEngine;

/// <summary>
/// 홈런 이벤트
/// </summary>
public class HomerunEvent : DynamicEvent
{
    public HomerunEvent(int specialBallGroupID) : base(Type.Homerun)
    {
        this.specialBallGroupID = specialBallGroupID;

        LOG("[EVENT] {0} : {1}", type, specialBallGroupID);
    }

    public int specialBallGroupID { get; private set; }

    /// <summary>
    /// 유효한지 체크
    /// </summary>
    public bool isValid
    {
        get
        {
            return 0 < specialBallGroupID;
        }
    }

    public override bool IsActive()
    {
        if (Singleton<HomerunSpecialBallTBL>.Inst != null 
            && HomerunSpecialBallTBL.IsExistSpecialBallDataByGroupID(specialBallGroupID))
            return true;   
        else
            return false;
    }
}
