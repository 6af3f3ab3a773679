/*
 * Owns one tooltip popup instantiated from the shared Common/ToolTipEX prefab and places it over
 * the GameObject given to Active. Init must run before Active, which otherwise only stores the
 * target. The caller must call Update each frame to keep the popup on the target, and Clear to
 * destroy it.
 */
using UnityEngine;

public class ToolTipEX
{
	/// <summary>
	/// Shared by all instances after the first load; a failed load leaves it null and is retried on
	/// the next call.
	/// </summary>
	public static GameObject	goPrefab	= null;
	private ToolTipRC			tooltip		= null;
	private GameObject			attach		= null;

	static private ToolTipRC Load()
	{
		if(null == goPrefab)
		{
			goPrefab = Resources.Load("Common/ToolTipEX") as GameObject;
			if(null == goPrefab)
				return null;
		}

		GameObject go = GameObject.Instantiate(goPrefab);
		if(null == go)
			return null;

		ToolTipRC newSlot = go.GetComponent<ToolTipRC>();

		UIUtil.SetActive(newSlot, true);

		return newSlot;
	}

	public void Init(GameObject root)
	{
		tooltip = Load();
		if(null != tooltip)
		{
			GameObjectUtil.AttachObject(root, tooltip.gameObject);
			UIUtil.SetActive(tooltip, true);
			UISprite sprite = GameObjectUtil.FindChildComponentByName<UISprite>(tooltip.transform, "Press");
			if(null != sprite)
				sprite.enabled = false;
		}
	}
	public void		Clear()
	{
		if(null != tooltip)
		{
			tooltip.transform.parent = null;
			GameObject.DestroyObject(tooltip.gameObject);
			tooltip = null;
		}

		attach = null;
	}

	public void Active(GameObject attach, string desc, UIWidget.Pivot pivot, NGUIText.Alignment arg = NGUIText.Alignment.Center)
	{
		this.attach = attach;
		if(null != tooltip)
		{
			Update();
			tooltip.Apply(desc, pivot, arg);
			tooltip.OnPress();
		}
	}

	public void Update()
	{
		if(null == tooltip || !tooltip.gameObject.activeSelf)
			return;
		if(null == attach || !attach.activeInHierarchy)
			return;
		tooltip.transform.position = attach.transform.position;
		tooltip.transform.localScale = attach.transform.localScale;
	}

	public void Release(GameObject attach)
	{
		if(null != tooltip)
		{
			tooltip.OnRelease();
		}
		this.attach = null;
	}
}
