using UnityEngine;

/// <summary>
/// 모든 이벤트 데이터들은 DynamicEvent 를 상속받는다.
/// </summary>
public class DynamicEvent
{
    /// <summary>
    /// These values are used as dictionary keys in DynamicEventManager, and each type holds at most
    /// one event.
    /// </summary>
    public enum Type
    {
        None = 0,
        Enchant,                // 강화 이벤트
        PlayerPiece,            // 조각 파밍
        Roulette,               // 룰렛 이벤트
        Homerun,                // 홈런 이벤트
        HotTime_Season,         // Hot Time 이벤트
        HotTime_Versus,         // 대전(클럽, 랭킹) Hot Time 이벤트
        EnchantStep,            // 강화 STEP 이벤트
        StaffExpup,             // 프런트 경험치증가
        StaffTranscent,         // 프런트 초월골드 감소
        PlayerAwaken,           // 선수 각성
        EquipTranscend,         // 장비 초월    
        EquipExpup,             // 장비 경험치 증가
        LimitBreak,             // 한계돌파 재료 드랍률 증가
        LimitBreakMultiple,     // 한계돌파 배수 증가
        BoosterItem, Leader,
        Max
    }

    public DynamicEvent(Type type)
    {
        this.type = type;
    }

    /// <summary>
    /// 이벤트 타입
    /// </summary>
    public Type type { get; private set; }

    /// <summary>
    /// 활성화 중인지
    /// </summary>
    public virtual bool IsActive()
    {
        // The base event is always active; subclasses narrow this.
        return true;
    }

    /// <summary>
    /// The body is empty, so logging calls from events have no effect.
    /// </summary>
    public static void LOG(string format, params object[] args)
    {
    }
}
