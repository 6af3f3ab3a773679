/*
 * Holds one tab's toggle, looked up by this object's name, and runs the onTab delegate that the
 * tab frame assigns when the tab is clicked.
 */
using UnityEngine;

public class ClubBoxTabItemUI : MonoBehaviour
{
	[HideInInspector]
	public UIToggleEx	toggle;

	[HideInInspector]
	public EventDelegate		onTab;

	public void Load()
	{
		// 컴포넌트 선택 하기
		toggle = GameObjectUtil.FindChildComponentByName<UIToggleEx>( this.transform, gameObject.name );
	}

	public void OnClickTab()
	{
		if( onTab != null )
			onTab.Execute();
	}
}
