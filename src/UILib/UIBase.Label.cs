using UnityEngine;

namespace UILib
{
	/// <summary>
	/// Label, sprite and show/hide helpers that screens call unqualified (kept apart from the core of UIBase, as they
	/// need the string tables through UIUtil).
	/// </summary>
	public partial class UIBase
	{
		protected static UILabel SetLabel(UILabel label, string text)
		{
			return UIUtil.SetLabel(label, text);
		}

		protected static UILabel SetLabel(UILabel label, int stringID)
		{
			return UIUtil.SetLabel(label, stringID);
		}

		protected static void SetActive(GameObject go, bool value)
		{
			UIUtil.SetActive(go, value);
		}

		protected static void SetActive(MonoBehaviour component, bool value)
		{
			UIUtil.SetActive(component, value);
		}

		protected static UISprite SetSprite(UISprite sprite, string imgName, bool refreshPixel = true)
		{
			return UIUtil.SetSprite(sprite, imgName, refreshPixel);
		}
	}
}
