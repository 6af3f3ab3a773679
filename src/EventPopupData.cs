    /// <summary>
    /// Holds one entry of an event popup, with the type and state kept as ints that are cast to the
    /// nested EventType and EventState enums. rewardCount reports 1 or 0 for whether a reward can
    /// be claimed now, and OnClickLink sends the player to the screen linked to the event type
    /// through AppMove.Action.
    /// </summary>
    public class EventPopupData
    {
        public enum EventState
        {
            E_ING,
            E_COMPLETE,
            E_PLANED
        }

        public enum EventType
        {
            E_LOGINEVENT,
            E_ENCHANT,
            E_HOTTIME_BONUS,
            E_HOTTIME_COUNT,
            E_EQUIP,
            E_STAFF_EXPUP,
            E_STAFF_TRANSCENT,
            E_AWAKEN,
            E_LIMITBREAK,
            E_MAX
        }

        public int eventID;

        /// <summary>
        /// Holds an EventType value, which rewardCount and OnClickLink cast back.
        /// </summary>
        public int eventType;

        public int eventCategory;

        public int eventCategorySub;

        public int eventExtraValue;

        public int eventValue;

        public int destID;

        public int srcID;

        public int currentCount;

        public int totalCount;

        public int expireSecond;

        /// <summary>
        /// Holds an EventState value; only rewardCount reads it.
        /// </summary>
        public int state;

        /// <summary>
        /// Must be set before rewardCount is read for login or hot-time count events, because both
        /// query isExpire.
        /// </summary>
        public ExpireTimer expireTimer;

        /// <summary>
        /// Login events give 1 until their timer expires. Hot-time count events give 1 only while
        /// in progress, unexpired and at or past the total. All other types give 0.
        /// </summary>
        public int rewardCount
        {
            get
            {
                switch ((EventPopupData.EventType)this.eventType)
                {
                    case EventPopupData.EventType.E_LOGINEVENT:
                        if (!this.expireTimer.isExpire)
                        {
                            return 1;
                        }
                        break;
                    case EventPopupData.EventType.E_HOTTIME_COUNT:
                        {
                            EventPopupData.EventState eventState = (EventPopupData.EventState)this.state;
                            if (eventState == EventPopupData.EventState.E_ING)
                            {
                                if (!this.expireTimer.isExpire)
                                {
                                    // A count above the total still counts as complete; for
                                    // example, 5 of 3 gives 1. A total of zero is never complete.
                                    bool isComplete = this.totalCount > 0 && this.currentCount >= this.totalCount;
                                    return (isComplete ? 1 : 0);
                                }
                            }
                            break;
                        }
                }
                return 0;
            }
        }

        /// <summary>
        /// Login events, E_MAX and unmatched values do nothing, and both hot-time types share one
        /// destination.
        /// </summary>
        public void OnClickLink()
        {
            switch ((EventPopupData.EventType)this.eventType)
            {
                case EventPopupData.EventType.E_ENCHANT:
                    AppMove.Action(200, 5);
                    break;
                case EventPopupData.EventType.E_HOTTIME_BONUS:
                case EventPopupData.EventType.E_HOTTIME_COUNT:
                    AppMove.Action(500, 0);
                    break;
                case EventPopupData.EventType.E_EQUIP:
                    AppMove.Action(200, 7);
                    break;
                case EventPopupData.EventType.E_STAFF_EXPUP:
                    AppMove.Action(200, 51);
                    break;
                case EventPopupData.EventType.E_STAFF_TRANSCENT:
                    AppMove.Action(200, 53);
                    break;
                case EventPopupData.EventType.E_AWAKEN:
                    AppMove.Action(200, 10);
                    break;
                case EventPopupData.EventType.E_LIMITBREAK:
                    AppMove.Action(200, 11);
                    break;
            }
        }
    }
