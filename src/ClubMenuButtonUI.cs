/*
 * Shows one club menu button whose label and click behaviour come from an IData object. Apply
 * stores the data, sets up the attached menu list only when the data says it is a list, and sets
 * the label from GetName. OnAction forwards clicks to the data, and each IData class here calls
 * its stored delegate when one is set. Both classes here return false from IsMenuList.
 */
using System;
using UnityEngine;

public class ClubMenuButtonUI : UIBase
{
	public UILabel label_Name;
	public Unit.MenuListUI unit_MenuList;
	public IData data;

	#region Public
	public void Apply(IData data)
    {
        if (data == null)
            return;

		this.data = data;

        // Init and Refresh on the menu list run on every Apply, not just the first.
        if (data.IsMenuList() && unit_MenuList != null)
        {
            unit_MenuList.Init();
            unit_MenuList.Refresh();
        }

        if(label_Name != null){
            SetLabel(label_Name, data.GetName());
        }
	}
	#endregion

	#region Callback
	public void OnAction()
    {
        if (data != null)
            data.OnAction();
	}

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
	}
	#endregion

	#region InnerClass
	public interface IData
    {
        bool IsMenuList();
        string GetName();
        void OnAction();
    }
    public class SearchScene : IData
    {
        public string buttonName;
        public System.Action onAction;

        public SearchScene(int nameNO, System.Action onAction)
        {
            // The name is looked up once, when the object is built, not each time GetName is
            // called.
            this.buttonName = Manage.Utility.GetString(nameNO);
            this.onAction = onAction;
        }

        public string GetName()
        {
            return buttonName;
        }

        public bool IsMenuList() { return false; }
        public void OnAction()
        {
            if (onAction != null)
                onAction();
        }
    }
    public class MainScene : IData
    {
        public System.Action onAction;

        public MainScene(System.Action onAction)
        {
            this.onAction = onAction;
        }

        public string GetName()
        {
            // Returns a fixed literal rather than a string-table lookup, so this label does not
            // change with the string table.
            return "점령전";
        }

        public bool IsMenuList() { return false; }
        public void OnAction()
        {
            if (onAction != null)
                onAction();
        }
	}
	#endregion
}
