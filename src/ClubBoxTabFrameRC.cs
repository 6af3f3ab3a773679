/*
 * Manages a row of tab items found under this object. Load collects the tabs, shows only the first
 * count of them and lets each one find its toggle. After that, RegistEvent, SetTabName and
 * OnSelectTab address tabs by list index, so Load must run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubBoxTabFrameRC : MonoBehaviour
{
	[HideInInspector]
	public List<ClubBoxTabItemUI>	tabs;

	[HideInInspector]
	public UIGrid					        grid;

	public void Load( int count )
	{
		// 컴포넌트 선택 하기
		grid = GameObjectUtil.FindChildComponentByName<UIGrid>( this.transform, this.gameObject.name );

		// 탭들 넣기
		GameObjectUtil.FindChildInComponents<ClubBoxTabItemUI>( this.transform, tabs );
		
		if( tabs == null || tabs.Count <= 0 ) return;

		for( int i = 0; i < tabs.Count; ++i )
		{
			if( tabs[i] != null )
			{
				tabs[i].Load();
			}

			// Tabs at an index below count are shown and the rest are hidden: with count 3 and
			// five tabs, tabs 0 to 2 show and tabs 3 and 4 hide.
			UIUtil.SetActive( tabs[i], i < count );
		}
	}

	public void RegistEvent( int idx, EventDelegate onTab )
	{
		if( tabs == null || tabs.Count <= idx ) return;

		tabs[idx].onTab = onTab;
	}

	public void SetTabName( int idx, string _name )
	{
		if( tabs == null || tabs.Count <= idx ) return;
		
		if( tabs[idx].toggle != null )
		{
			tabs[idx].toggle.text = _name;
		}
	}

	public void OnSelectTab( int idx, bool bSelect = true )
	{
		// The sound plays before the range check, so an idx past the end still plays it.
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0, 0);
		if( tabs == null || tabs.Count <= idx ) return;

		if( tabs[idx].toggle != null )
		{
			tabs[idx].toggle.Set( bSelect, true );
		}
	}
}
