#if STAFFROSTERCARDITEM_STAFFCARD // another copy of StaffRosterCardItem (on StaffCard) that no caller needs: StaffRosterCardItem.cs is the one built
using UnityEngine;

/// <summary>
/// Card in the owned-staff list; its handler setters also pass the handlers on to the inner
/// StaffCard.
/// </summary>
public class StaffRosterCardItem : UIBase
{
    [SerializeField]
    StaffCard card;

    public int uniqueID = 0;

    public StaffBase staffBase
    {
        get
        {
            return card.staffBase;
        }
    }

    [SerializeField] System.Action<int> _onClickCard;
    public System.Action<int> onClickCard
    {
        get
        {
            return _onClickCard;
        }

        set
        {
            _onClickCard = value;
            card.onClickCard = value;
        }
    }

    [SerializeField] System.Action<int> _onPressCard;
    public System.Action<int> onPressCard
    {
        get
        {
            return _onPressCard;
        }

        set
        {
            _onPressCard = value;
            card.onPressCard = value;
        }
    }

    [SerializeField] System.Action _onClickEquipCard;
    public System.Action onClickEquipCard
    {
        get
        {
            return _onClickEquipCard;
        }

        set
        {
            // Unlike the other setters, this one is only stored and is never passed to the card.
            _onClickEquipCard = value;
        }
    }

    public void Apply(StaffBase sb, StaffRosterSetInfo setInfo)
    {
        // uniqueID is copied here so selection checks can match the card without reading
        // staffBase.
        uniqueID = sb.uniqueID;
        card.Apply(sb);
    }

    public void SetSelected(bool isSelect, StaffCard.SelectType selType, bool isSrc, bool isDestValid)
    {
        card.SetSelected(isSelect, selType, isSrc, isDestValid);
    }
}
#endif
