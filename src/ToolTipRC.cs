/*
 * Tooltip popup. Apply sets the label's text and alignment, then CaculateRect sizes two background
 * sprites around the label and places them by pivot. group_Guide is hidden on Awake and on
 * disable, shown by OnPress and hidden by OnRelease. Start lifts the panel above its parent panel
 * so it draws on top.
 */
using UnityEngine;
using Manage;

public class ToolTipRC : MonoBehaviour
{
	[SerializeField] private GameObject group_Guide;
	[SerializeField] private UILabel label_ToolTip;

	[SerializeField] private UISprite sprite_ToolTipBG;
	[SerializeField] private UISprite sprite_ToolTipBG2;

	[SerializeField] private Vector2 spacing = new Vector2(20f, 20f);

	public static GameObject goPrefab = null;

	void Awake()
	{
		group_Guide.SetActive(false);
	}

	// Use this for initialization
	void Start()
	{
		// parentPanel is refreshed before it is read, because callers attach the popup under
		// another object after instantiating it. The depth ends up 5 above that panel, with the
		// guide one higher.
		GetComponent<UIPanel>().ParentHasChanged();
		GetComponent<UIPanel>().depth = GetComponent<UIPanel>().parentPanel.depth + 5;

		group_Guide.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
	}

	public void OnDisable()
	{
		group_Guide.SetActive(false);
	}

	public void OnPress()
	{
		group_Guide.SetActive(true);
    }

	public void OnRelease()
	{
		group_Guide.SetActive(false);
    }

	public void Apply(string szdesc, UIWidget.Pivot pivot, NGUIText.Alignment alignment = NGUIText.Alignment.Center)
	{
		if (null != label_ToolTip)
		{
			label_ToolTip.alignment = alignment;
		}

		UIUtil.SetLabel(label_ToolTip, szdesc);
		CaculateRect(pivot);
	}

	public void SetLabelColor(Color color)
	{
		if (label_ToolTip != null)
		{
			UIUtil.SetColor(label_ToolTip, color);
		}
	}

	/// <summary>
	/// Caches the Common/ToolTipUI prefab across calls; returns null if the prefab is missing.
	/// </summary>
	static public ToolTipRC Load()
	{
		if (null == goPrefab)
		{
			goPrefab = (GameObject)Resources.Load("Common/ToolTipUI");

			if (null == goPrefab)
				return null;
		}

		GameObject go = GameObject.Instantiate(goPrefab);
		if (null == go)
			return null;

		ToolTipRC newSlot = go.GetComponent<ToolTipRC>();

		UIUtil.SetActive(newSlot, true);

		return newSlot;
	}

	/// <summary>
	/// With the 20x20 spacing and a 100x30 label, BG is 120x50 with its pivot at the origin and BG2
	/// is 124x54. For BottomLeft, the label moves to (60, 25), half of BG's size toward its centre.
	/// </summary>
	public void CaculateRect(UIWidget.Pivot pivot)
	{
		sprite_ToolTipBG.width = label_ToolTip.width + (int)spacing.x;
		sprite_ToolTipBG.height = label_ToolTip.height + (int)spacing.y;
		sprite_ToolTipBG.pivot = pivot;

		sprite_ToolTipBG.transform.localPosition = Vector3.zero;

		sprite_ToolTipBG2.width = label_ToolTip.width + (int)spacing.x + 4;
		sprite_ToolTipBG2.height = label_ToolTip.height + (int)spacing.y + 4;

		
		switch(pivot)
		{
		case UIWidget.Pivot.BottomLeft:
			label_ToolTip.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, sprite_ToolTipBG.height / 2, 0);
			sprite_ToolTipBG2.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, sprite_ToolTipBG.height / 2, 0);
			break;

		case UIWidget.Pivot.BottomRight:
			label_ToolTip.transform.localPosition = new Vector3(-sprite_ToolTipBG.width / 2, sprite_ToolTipBG.height / 2, 0);
			break;

		case UIWidget.Pivot.TopLeft:
			label_ToolTip.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, -sprite_ToolTipBG.height / 2, 0);
			break;

		case UIWidget.Pivot.TopRight:
			label_ToolTip.transform.localPosition = new Vector3(-sprite_ToolTipBG.width / 2, -sprite_ToolTipBG.height / 2, 0);
			break;

		case UIWidget.Pivot.Left:
			label_ToolTip.transform.localPosition = new Vector3(sprite_ToolTipBG.width / 2, 0, 0);
			break;

		case UIWidget.Pivot.Right:
			label_ToolTip.transform.localPosition = new Vector3(-sprite_ToolTipBG.width / 2, 0, 0);
			break;

		case UIWidget.Pivot.Top:
			label_ToolTip.transform.localPosition = new Vector3(0, -sprite_ToolTipBG.height / 2, 0);
			break;

		case UIWidget.Pivot.Bottom:
			label_ToolTip.transform.localPosition = new Vector3(0, sprite_ToolTipBG.height / 2, 0);
			break;
		}

		// BG2 always ends up at the label's position; for Center, or any pivot without a case, the
		// label keeps its previous position.
		sprite_ToolTipBG2.transform.localPosition = label_ToolTip.transform.localPosition;
	}
}
