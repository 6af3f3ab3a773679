/*
 * Shows one selectable menu entry with separate label copies for its selected and deselected
 * looks. Apply stores the data, writes its name into both labels and then syncs visibility through
 * OnReleaseAction. OnSelect combines a short-lived pressed state with the stored isSelect flag, so
 * a press highlights the entry without changing isSelect. A click plays the menu sound and passes
 * the stored data to onAction.
 */
using System;
using UnityEngine;

public class ClubMenuListItemUI : UIBase
{
	[Header("Select Group")]
	[SerializeField] GameObject group_Select;
	[SerializeField] UILabel label_Name_1;

	[Header("Deselect Group")]
	[SerializeField] GameObject group_Deselect;
    [SerializeField] UILabel label_Name_2;

	#region Public
    public Action<IMenuItemData> onAction { get; set; }
    public IMenuItemData data { get; private set; }
    public bool isSelect { get; set; }

	public void Apply(IMenuItemData data)
    {
		// No null check, so data must be non-null when the labels are present.
		this.data = data;

        if(label_Name_1 != null){
            SetLabel(label_Name_1, data.GetName());
        }

        if(label_Name_2 != null){
            SetLabel(label_Name_2, data.GetName());
        }

		OnReleaseAction();
	}

    public void SetSelect(bool bSelect)
    {
		isSelect = bSelect;
		OnSelect(isSelect);
	}

	void OnSelect(bool bSelect)
	{
		if(null != group_Select){
			// Shown while pressed or selected; for example, with isSelect false, a press shows
			// this group and release hides it again, while with isSelect true, release keeps it
			// shown.
			SetActive(group_Select, (bSelect || isSelect));
		}

		if(null != group_Deselect){
			// Always the opposite of group_Select, so exactly one of the two groups is visible
			// when both are assigned.
			SetActive(group_Deselect, (!bSelect && !isSelect));
		}
	}
	#endregion

	#region Callback
	public void OnClickAction()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onAction != null)
            onAction(data);
	}

	public void OnPressAction()
	{
		OnSelect(true);
	}

	public void OnReleaseAction()
	{
		OnSelect(false);
	}
	#endregion

	#region InnerClass
	public interface IMenuItemData
    {
        string GetName();
    }

    public class BaseMenuData : IMenuItemData
    {
        /// <summary>
        /// Stored for callers; GetName uses only name.
        /// </summary>
        public int type;
        public string name;

        public BaseMenuData(int type, string name)
        {
            this.type = type;
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }
    }
	#endregion
}
