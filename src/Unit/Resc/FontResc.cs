/*
 * Caches UIFont components in a static dictionary keyed by asset name. A key is loaded from the
 * "UIFont" asset group on its first request, and later requests return the cached font.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Unit.Resc
{
	public class FontResc
	{
		private static Dictionary<string, UIFont> dicFont = new Dictionary<string, UIFont>();


		public static UIFont GetFont(string key)
		{
			UIFont cFont = null;

			if (null != dicFont)
			{
				// Failed loads are not cached, so a missing key is retried on each call and gives
				// null.
				if (false == dicFont.ContainsKey(key))
				{
					cFont = AddFont(key);
				}
				else
				{
					dicFont.TryGetValue(key, out cFont);
				}
			}

			return cFont;
		}

		private static UIFont AddFont(string key)
		{
			UIFont cFont			 = null;

			GameObject goFont		 = AssetLoader.LoadAsset<GameObject>("UIFont", key);
			if (null != goFont)
			{
				// The font is taken from the loaded object or one of its children.
				cFont					 = GameObjectUtil.FindChildInComponent<UIFont>(goFont.transform);
				if (null != cFont)
				{
					dicFont.Add(key, cFont);
				}
			}

			return cFont;
		}
	}
}
