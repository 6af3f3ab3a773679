using UnityEngine;

namespace UILib
{
	/// <summary>
	/// Label helpers that screens call unqualified (kept apart from the core of UIBase, as they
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
	}
}
