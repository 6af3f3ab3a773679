using UnityEngine;

namespace DraveLio {
    /// <summary>
    /// Common log의 UpdateEvent 발생 시 말풍선 숫자 관련 callback을 전달 받을 수 있도록 함.
    /// </summary>
    public interface ICommonLog {
        string VERSION { get; }

        /// <summary>
        /// This sets the delegate that is called on an update event.
        /// </summary>
        void SetCommonLogUpdateEventDelegate( CommonLog.UpdateEventDelegate callback );
        /// <summary>
        /// The result arrives through the callback, not as a return value.
        /// </summary>
        void GetElements( CommonLog.ElementsDelegate callback );
    }
}
