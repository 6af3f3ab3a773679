/*
 * A popup menu of club member control actions. Init and Apply both connect each item's onControll
 * to OnControl. Apply also fills the items from two OccupyUser records and then hides the menu
 * until OnOpen shows it. OnClose hides it again. OnControl plays a confirmation sound and passes
 * the chosen type on to onControl.
 */
using UnityEngine;
using System;

public class ClubOccupyUserCotrolMenuUI : UIBase
{
	[SerializeField]
	private UIGrid  grid;

	[SerializeField]
	private ClubMemberControllMenuItemUI[]  uiItems;

	public  Action<ClubMemberControllMenuType>  onControl;

    #region Public

    public void Init()
	{
		if (null != uiItems && 0 < uiItems.Length)
		{
			foreach (var ui in uiItems)
			{
				ui.Init();
				ui.onControll	= OnControl;
			}
		}
	}

	public void Apply(Club.OccupyUser baseInfo, Club.OccupyUser user)
	{
		if (null != uiItems && 0 < uiItems.Length)
		{
			foreach (var ui in uiItems)
			{
				// Each item is re-initialized before being filled, and its callback is connected
				// again afterwards.
				ui.Init();
				ui.Apply(baseInfo, user);
				ui.onControll	= OnControl;
			}
		}

		// Filling the menu leaves it closed. It is only shown by OnOpen.
		SetActive(false);
	}

	public	void	OnOpen()
	{
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetActive(true);
		// The grid is repositioned right after the menu is made active.
		grid.Reposition();
	}

	public	void	OnClose()
	{
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
	}

	void	OnControl(ClubMemberControllMenuType type)
	{
        AppSound.PlayUISound(UIEffectSound.Ok);

        // With no listener attached, a choice only plays the sound.
        if (null != onControl)
		{
			onControl(type);
		}
	}

    #endregion

}
