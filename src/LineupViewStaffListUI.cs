/*
 * Shows a team's staff. Each StaffSlotUI is bound to a StaffPosition set in the editor and takes
 * its card from the roster entry at that position. Slots with no staff show an empty-slot
 * placeholder, and the skill panel gets the Head and Manager entries. Init labels each slot, Clear
 * releases their cards, and Apply can be called again with another roster or with null.
 */
using UnityEngine;

public class LineupViewStaffListUI : UIBase
{
    //스텝 목록
    [SerializeField]    private LineupStaffSkillInfoUI      unit_SkillInfo;
    /// <summary>
    /// The editor decides how many slots exist and which positions they cover. This default of four
    /// is only a starting size.
    /// </summary>
    [SerializeField]    private StaffSlotUI[] unit_StaffSlot = new StaffSlotUI[4];

    //초기화
    public override void Init()
    {
        base.Init();

        if (unit_StaffSlot != null)
            foreach (var item in unit_StaffSlot)
                if (item != null) item.Init();

        if (null != unit_SkillInfo) unit_SkillInfo.Init();
    }

    //정리
    public override void Clear()
    {
        if (unit_StaffSlot != null)
            foreach (var item in unit_StaffSlot)
                if (item != null) item.Clear();

        if (null != unit_SkillInfo) unit_SkillInfo.Clear();

        base.Clear();
    }

    //적용 : 스텝 목록
    public void Apply(StaffRoster roster)
    {
        if (unit_StaffSlot != null)
            foreach (var item in unit_StaffSlot)
                if (item != null)
                    item.Apply((null == roster) ? null :roster[(int)item.staff_position]);
        
        if (null != unit_SkillInfo)
        {
            // A null roster passes nulls to the skill panel as well.
            if (null == roster) unit_SkillInfo.Apply(null, null);
            else				unit_SkillInfo.Apply(roster[StaffPosition.Head], roster[StaffPosition.Manager]);
        }
    }

    //스탭 슬롯
    [System.Serializable]
    class StaffSlotUI : LineupViewGroupUI.GroupUI<StaffCardUI>
    {
        [SerializeField]    StaffPosition   position;               //슬롯용 포지션
        [SerializeField]    private UILabel label_Position;         //포지션 명
        [SerializeField]    private UILabel label_EmpityDesc;       //빈슬롯 설명글
        [SerializeField]    private GameObject root_EmpitySlot;     //빈슬롯 관련 루트

        //프로퍼티
        public StaffPosition staff_position { get { return this.position; } }

        //초기화
        public new void Init()
        {
            // The base Init creates the card only when both the root and the prefab are assigned.
            // This method hides the base one, so it runs only when called through a StaffSlotUI
            // reference, as the loops above do.
            base.Init();

            // A position not listed below keeps code 0.
            int stringCode = 0;

            switch(position)
            {
                case StaffPosition.Manager: stringCode = 925272; break; //감독
                case StaffPosition.Batter:  stringCode = 925273; break; //코치 : 타격
                case StaffPosition.Pitcher: stringCode = 925274; break; //코치 : 투수
                case StaffPosition.Head:    stringCode = 925275; break; //단장
            }

            UIUtil.SetLabel(label_Position, stringCode);
            UIUtil.SetLabel(label_EmpityDesc, 900825);
        }

        //정리
        public new void Clear()
        {
            base.Clear();
        }

        //적용
        public void Apply(StaffBase staff)
        {
            if (null == staff)
            {
                // An empty slot shows its placeholder and hides the card root.
                UIUtil.SetActive(root_EmpitySlot, true);
                SetActive(false);
                
            }
            else
            {
                UIUtil.SetActive(root_EmpitySlot, false);
                SetActive(true);

                // uiObject stays null if Init found no root or prefab. The root is still shown in
                // that case.
                if (null != uiObject) uiObject.Apply(staff);
            }
        }



    }
}
