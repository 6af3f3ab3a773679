/*
 * Lays out the staff lineup slots for a roster and wires their click callbacks. Apply runs each
 * Slot against one StaffRosterSetInfo. A slot shows its card when the roster has staff in that
 * position, or its empty placeholder when it does not. It marks itself selected when it is the
 * chosen lineup slot and can show an unequip button. It is blinded while another slot is selected.
 * The equip and unequip handlers play a sound and forward to the group's delegates.
 */
using System;
using UnityEngine;

public class StaffLineupGroupUI : UIBase
{
    [Serializable]
    public class Slot
    {
        [SerializeField] private StaffPosition position;
        [SerializeField] private StaffRosterCardItem card = null;
        [SerializeField] private StaffRosterEmptySlotUI empty = null;
        [SerializeField] private UIButton button_UnEquip = null;
        [SerializeField] private UILabel label_UnEquipTitle = null;
        [SerializeField] private UILabel label_SlotName = null;
        [SerializeField] private UISprite sprite_Blind = null;

        public StaffRosterCardItem cardSlot
        {
            get { return (null != card) ? card : null; }
        }

        public StaffRosterEmptySlotUI emptySlot
        {
            get { return (null != empty) ? empty : null; }
        }

        public StaffPosition staffPosition
        {
            // The position comes from the empty-slot component; a slot without one reports None.
            get { return (null != emptySlot) ? empty.staffPosition : StaffPosition.None; }
        }

        public void Apply(StaffRosterSetInfo setInfo)
        {
            switch (staffPosition)
            {
                case StaffPosition.Manager: UIUtil.SetLabel(label_SlotName, 925272); break;
                case StaffPosition.Pitcher: UIUtil.SetLabel(label_SlotName, 925274); break;
                case StaffPosition.Batter: UIUtil.SetLabel(label_SlotName, 925273); break;
                case StaffPosition.Head: UIUtil.SetLabel(label_SlotName, 925275); break;
            }

            // The position cast to int is the roster slot index, the same convention
            // RosterWaitStepUI follows.
            bool equip = setInfo.roster.IsEquip2SlotType((int)staffPosition);

            UIUtil.SetActive(emptySlot, !equip);
            UIUtil.SetActive(cardSlot, equip);

            if (equip)
            {
                if (null != cardSlot)
                {
                    cardSlot.Apply(setInfo.roster[(int)staffPosition], setInfo);

                    // A slot is the target when the destination pick came from the lineup and its
                    // position is the selected one.
                    if (setInfo.destStaff.selType == TeamManage.Roster.SelectCardType.Lineup && setInfo.selectSlotType == staffPosition)
                    {
                        cardSlot.SetSelected(true, StaffCard.SelectType.Dest);

                        // The unequip button shows only when a destination staff is picked and no
                        // source staff is; if both are valid, it stays hidden.
                        if (setInfo.destStaff.isValid && !setInfo.srcStaff.isValid)
                        {
                            UIUtil.SetActive(button_UnEquip, true);
                            UIUtil.SetLabel(label_UnEquipTitle, 925297);
                        }
                        else
                        {
                            UIUtil.SetActive(button_UnEquip, false);
                        }
                    }
                    else
                    {
                        cardSlot.SetSelected(false, StaffCard.SelectType.Dest);
                        UIUtil.SetActive(button_UnEquip, false);
                    }
                }
            }
            else
            {
                if (null != emptySlot)
                {
                    emptySlot.SetSelected(setInfo.destStaff.selType == TeamManage.Roster.SelectCardType.Lineup && setInfo.selectSlotType == staffPosition);

                    UIUtil.SetActive(button_UnEquip, false);
                }
            }

            // With no slot selected, no slot is blinded; otherwise every slot except the selected
            // one is blinded.
            if (setInfo.selectSlotType == StaffPosition.None)
            {
                UIUtil.SetActive(sprite_Blind, false);
            }
            else
            {
                UIUtil.SetActive(sprite_Blind, (staffPosition == setInfo.selectSlotType) ? false : true);
            }
        }

        /// <summary>
        /// Selection goes to the active card if there is one, and otherwise to the active
        /// placeholder.
        /// </summary>
        public void SetSelected(bool isSelect)
        {
            if (null != cardSlot && cardSlot.isActive)
            {
                cardSlot.SetSelected(isSelect, StaffCard.SelectType.Dest);
            }
            else if (null != emptySlot && emptySlot.isActive)
            {
                emptySlot.SetSelected(isSelect);
            }
        }
    }

    [SerializeField] private Slot[] slots;

    public Action<StaffPosition> onClickLineupSlot;
    public Action<int> onPressCard;

    public Action onEquipCard;
    public Action onUnEquipCard;


    public void Apply(StaffRosterSetInfo setInfo)
    {
        // Each slot is applied before its callbacks are reassigned, and the group's delegates are
        // copied again on every Apply.
        foreach (var item in slots)
        {
            item.Apply(setInfo);

            if (null != item.emptySlot)
            {
                item.emptySlot.onClickCard = this.onClickLineupSlot;
            }

            if (null != item.cardSlot)
            {
                item.cardSlot.onClickLineupSlot = this.onClickLineupSlot;
                item.cardSlot.onPressCard = onPressCard;
            }
        }
    }

    public void OnEquipCard()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onEquipCard != null)
        {
            onEquipCard();
        }
    }

    public void OnUnEquipCard()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (onUnEquipCard != null)
        {
            onUnEquipCard();
        }
    }
}
