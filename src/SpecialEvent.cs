using UnityEngine;

public class SpecialEvent : DynamicEvent
{
    public SpecialEvent(DynamicEvent.Type type, int value)
        : base(type)
    {
        this.value = value;
        LOG("[EVENT] {0} : {1}", type, value);
    }

    /// <summary>
    /// 값 하나만 보유하고 있는 이벤트라 해당 값 저장용함
    /// </summary>
    public int value { get; private set; }

    /// <summary>
    /// 유효한 이벤트인지 체크
    /// 서버에서 내려주는 true, false 이벤트는 value의 값을 true = 1, false = 0
    /// 으로 내려주고 0보다 크면 참으로 판단하도록 해 놓았음
    /// </summary>
    public bool isValid
    {
        get
        {
            // A value of 0 or below means the event is off.
            return 0 < value;
        }
    }    

    public override bool IsActive()
    {
        return this.isValid;
    }
}
