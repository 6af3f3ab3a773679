/*
 * Base class for team pickers. It holds the TeamSelectAction callback, logs the default team, and
 * can hide the optional Bottom object.
 */
using System;
using UnityEngine;

public class TeamSelectUI : UIBase
{
	public Action<int> TeamSelectAction;

	[SerializeField]
	private GameObject Bottom;

	public virtual void SetDefaultTeam(int teamNo)
	{
		Debug.LogFormat("[UI] Team Select UI. default team : {0}", new object[]
		{
			teamNo
		});
	}

	public void HideBottom()
	{
		if (this.Bottom != null)
		{
			this.Bottom.SetActive(false);
		}
	}
}
