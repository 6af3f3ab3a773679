/*
 * Looks up guide entries in StringGuideTBL by page and guide number and turns them into an active
 * flag, a localized description or a texture loaded from Texture/Guide/. Each method returns
 * false, an empty string or null when the table has no entry.
 */
using UnityEngine;

namespace Guide.App
{
	static class Utility
	{
		//Guide Main
		public static bool IsActiveGuide(int pageNo, int guideNo)
		{
			StringGuideData data = StringGuideTBL.GetData(pageNo, guideNo);
			if (null != data && data.isActive == true)
				return true;

			return false;
		}

		public static string GetStringGuide(int pageNo, int guideNo)
		{
			StringGuideData data = StringGuideTBL.GetData(pageNo, guideNo);
			if (null != data)
			{
				string desc = data.szDesc[(int)GameSetting.Language];
				// An empty localized text falls back to the key itself, e.g. page 3, guide 7 gives
				// "3.007".
				if (string.IsNullOrEmpty(desc) == true)
					desc = string.Format("{0}.{1}", pageNo, guideNo.ToString("000"));

				return desc;
			}

			return string.Empty;
		}

		public static Texture2D GetGuideTexture(int pageNo, int guideNo)
		{
			StringGuideData data = StringGuideTBL.GetData(pageNo, guideNo);
			if (null != data)
			{
				return AssetLoader.LoadAsset<Texture2D>(string.Format("Texture/Guide/{0}", data.guideIMG));
			}
			return null;
		}
	}
}
