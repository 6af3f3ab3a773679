/*
 * Turns staff card data into what the card UI draws. Resc lazily loads six effect components from
 * prefabs in the UIStaffCard bundle and caches them in static fields. Utility maps a staff's year,
 * grade, position, kind, emblem, lock and training state to sprite names, localized strings,
 * colors, atlases and photo textures, and assigns atlases to sprites before setting sprite names.
 * Most lookups come in three overloads: a StaffBase one that unwraps the right field, a table row
 * one that reads it, and an int one that fetches the row from its table. In most of them missing
 * input yields "-", or white for colors.
 */
using UnityEngine;
using System.Collections.Generic;

namespace StaffCard
{
	public class Resc
	{
		/// <summary>
		/// Each pair holds a large and a small variant, and a field stays null until its property
		/// is first read.
		/// </summary>
		private static Unit.EffectStaffKindCardBGUI m_EffectCardBG_L;
		private static Unit.EffectStaffKindCardBGUI m_EffectCardBG_S;

		private static Unit.EffectStaffGradeIconUI m_EffectGradeMainIcon_L;
		private static Unit.EffectStaffGradeIconUI m_EffectGradeMainIcon_S;

		private static Unit.EffectStaffGradeDecoUI m_EffectGradeDecoIcon_L;
		private static Unit.EffectStaffGradeDecoUI m_EffectGradeDecoIcon_S;

		public static Unit.EffectStaffKindCardBGUI uiEffectCardBG_L
		{
			get
			{
				// The prefab is loaded only while the cache is empty; if the load or the component
				// search fails, the field stays null and the next read tries again.
				if (null == m_EffectCardBG_L)
				{
					GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardEffect/Eff_StaffKindCardBG_L");
					if (null != prefab)
					{
						// Only the component of the given type found under the prefab is kept; the
						// prefab itself is not stored.
						m_EffectCardBG_L = GameObjectUtil.FindChildInComponent<Unit.EffectStaffKindCardBGUI> (prefab.transform);
					}
				}
				return m_EffectCardBG_L;
			}
		}


		public static Unit.EffectStaffKindCardBGUI  uiEffectCardBG_S
		{
			get
			{
				if (null == m_EffectCardBG_S)
				{
					GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardEffect/Eff_StaffKindCardBG_S");
					if (null != prefab)
					{
						m_EffectCardBG_S = GameObjectUtil.FindChildInComponent<Unit.EffectStaffKindCardBGUI> (prefab.transform);
					}
				}
				return m_EffectCardBG_S;
			}
		}


		public static Unit.EffectStaffGradeIconUI  uiEffectGradeMainIcon_L
		{
			get
			{
				if (null == m_EffectGradeMainIcon_L)
				{
					GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardEffect/Eff_StaffGradeMainIcon_L");
					if (null != prefab)
					{
						m_EffectGradeMainIcon_L = GameObjectUtil.FindChildInComponent<Unit.EffectStaffGradeIconUI> (prefab.transform);
					}
				}
				return m_EffectGradeMainIcon_L;
			}
		}


		public static Unit.EffectStaffGradeIconUI  uiEffectGradeMainIcon_S
		{
			get
			{
				if (null == m_EffectGradeMainIcon_S)
				{
					GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardEffect/Eff_StaffGradeMainIcon_S");
					if (null != prefab)
					{
						m_EffectGradeMainIcon_S = GameObjectUtil.FindChildInComponent<Unit.EffectStaffGradeIconUI> (prefab.transform);
					}
				}
				return m_EffectGradeMainIcon_S;
			}
		}


		public static Unit.EffectStaffGradeDecoUI uiEffectGradeDecoIcon_L
		{
			get
			{
				if (null == m_EffectGradeDecoIcon_L)
				{
					GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardEffect/Eff_StaffGradeDecoIcon_L");
					if (null != prefab)
					{
						m_EffectGradeDecoIcon_L = GameObjectUtil.FindChildInComponent<Unit.EffectStaffGradeDecoUI> (prefab.transform);
					}
				}
				return m_EffectGradeDecoIcon_L;
			}
		}

		public static Unit.EffectStaffGradeDecoUI uiEffectGradeDecoIcon_S
		{
			get
			{
				if (null == m_EffectGradeDecoIcon_S)
				{
					GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardEffect/Eff_StaffGradeDecoIcon_S");
					if (null != prefab)
					{
						m_EffectGradeDecoIcon_S = GameObjectUtil.FindChildInComponent<Unit.EffectStaffGradeDecoUI> (prefab.transform);
					}
				}
				return m_EffectGradeDecoIcon_S;
			}
		}



	}// class 

	/// <summary>
	/// Atlases are fetched from the asset loader on every call, not cached in this class.
	/// </summary>
	public class Utility : Singleton<Utility>
	{
		//-----------------------------------------------------------------
		public static UIAtlas GetAtlasByStaffCardIcon()
		{
			GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardAtlas/A_StaffCardIcon");
			return ( null == prefab )? null : prefab.GetComponent<UIAtlas>();
		}

		public static UIAtlas GetAtlasByStaffCardBG()
		{
			GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardAtlas/A_StaffCardBG");
			return ( null == prefab )? null : prefab.GetComponent<UIAtlas>();
		}

		public static UIAtlas GetAtlasByStaffCardBackBG()
		{
			GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIStaffCard", "StaffCardAtlas/A_StaffCardBackBG");
			return ( null == prefab )? null : prefab.GetComponent<UIAtlas>();
		}

		public static UIAtlas GetAtlasByStaffSkillIcon()
		{
			// The skill icon atlas comes from the shared UIAtlas bundle, not the staff card one.
			GameObject prefab = AssetLoader.LoadAsset<GameObject> ("UIAtlas", "A_StaffSkillIcon");
			return ( null == prefab )? null : prefab.GetComponent<UIAtlas>();
		}

		/// <summary>
		/// Gathers every UISprite under root and gives the card icon atlas only to those whose
		/// atlas, or that atlas's texture, is missing, so sprites bound to a working atlas keep it.
		/// </summary>
		public static void	AllSetStaffCardIconAtlas(GameObject root)
		{
			List<UISprite> uiSprites = new List<UISprite>();
			GameObjectUtil.FindChildInComponents<UISprite>(root.transform, uiSprites);
			foreach(var obj in uiSprites)
			{
				if (null != obj)
				{
					if (null == obj.atlas  || null == obj.atlas.texture )
					{
						obj.atlas = GetAtlasByStaffCardIcon();
					}
				}
			}
		}

		//-----------------------------------------------------------------
		public static UISprite SetCardIcon(UISprite ui, string name, bool refreshPixel = true)
		{
			// The atlas is assigned first, then the name is set through UIUtil.SetSprite; a null
			// sprite is returned as given, so calls can be chained.
			if (null != ui)
			{
				ui.atlas = GetAtlasByStaffCardIcon();
				UIUtil.SetSprite(ui, name, refreshPixel);
			}
			return ui;
		}

		public static UISprite SetCardBG(UISprite ui, string name, bool refreshPixel = true)
		{
			if (null != ui)
			{
				// Same pattern as SetCardIcon, with the card background atlas.
				ui.atlas = GetAtlasByStaffCardBG();
				UIUtil.SetSprite(ui, name, refreshPixel);
			}
			return ui;
		}

		//-----------------------------------------------------------------
		public static UISprite SetCardBackBG(UISprite ui, string name, bool refreshPixel = true)
		{
			if (null != ui)
			{
				// Same pattern, with the card back atlas.
				ui.atlas = GetAtlasByStaffCardBackBG();
				UIUtil.SetSprite(ui, name, refreshPixel);
			}
			return ui;
		}

		/// <summary>
		/// Front and back cards share the large background effect and the small card gets the small
		/// one; any other kind gives null.
		/// </summary>
		public static UIBase GetEffectKindBG(UnitEnum.CardKind type)
		{
			switch (type)
			{
			case UnitEnum.CardKind.FrontCard: return Resc.uiEffectCardBG_L;
			case UnitEnum.CardKind.BackCard:  return Resc.uiEffectCardBG_L;
			case UnitEnum.CardKind.SmallCard: return Resc.uiEffectCardBG_S;
			}
			return null;
		}

		//-----------------------------------------------------------------
		public static UISprite SetSkillIcon(UISprite ui, string name, bool refreshPixel = true)
		{
			if (null != ui)
			{
				ui.atlas = GetAtlasByStaffSkillIcon();
				UIUtil.SetSprite(ui, name, refreshPixel);
			}
			return ui;
		}

		//-----------------------------------------------------------------
		public static UITexture SetStaffPhoto(UITexture ui, StaffBase stBase)
		{
			if (null != ui)
			{
				// The texture is replaced even when GetCardTexture returns null, which clears the
				// previous photo.
				ui.mainTexture = GetCardTexture(stBase);
			}
			return ui;
		}

		public static UITexture SetStaffPhoto(UITexture ui, int staffID)
		{
			if (null != ui)
			{
				// Builds a card from the id just to reach its photo; when no card can be built,
				// the texture is left as it was.
				StaffBase stBase = StaffBase.BuildCard(staffID);
				if (null != stBase)
				{
					SetStaffPhoto(ui, stBase);
				}
			}
			return ui;
		}

		/// <summary>
		/// Tries the staff's own photo first, then the silhouette for the staff's position. Returns
		/// null when the staff is null or neither texture loads.
		/// </summary>
		public static Texture2D GetCardTexture(StaffBase stBase)
		{
			Texture2D pTexture = null;

			if (null != stBase)
			{
				// Both names resolve under the one staff photo folder from ResourcePathConfig.
				string pathStaffphoto		= ResourcePathConfig.g_PathStaffPhotoTexture;
				string textureNameStaffphoto = stBase.photo;
				string textureNameShiholette = string.Empty;
				// The silhouette name comes from the position table row for the staff's position;
				// with no row it stays empty and the silhouette retry is skipped.
				StaffDefinePositionData posData = StaffDefinePositionTBL.GetData(stBase.data.position);
				if (null != posData)
				{
					textureNameShiholette = string.Format(posData.shihouetteName);
				}

				if (string.IsNullOrEmpty(textureNameStaffphoto))
				{	// 写真が指定されてない場合、シルエットに
					textureNameStaffphoto = textureNameShiholette;
				}

				// スタッフ写真を参照
				string path = System.IO.Path.Combine (pathStaffphoto, textureNameStaffphoto);
				pTexture = AssetLoader.LoadAsset<Texture2D> (path);
				if (null == pTexture && false == string.IsNullOrEmpty(textureNameShiholette))
				{	// なかった場合、シルエットを参照
					string silhouettePath = System.IO.Path.Combine (pathStaffphoto, textureNameShiholette);
					pTexture = AssetLoader.LoadAsset<Texture2D> (silhouettePath);
				}
			}
			return pTexture;
		}

		//-----------------------------------------------------------------
		public static string GetYear(StaffBase stBase)
		{
			if ( null != stBase ) { return GetYear(stBase.data); }
			return "-";
		}

		public static string GetYear(StaffData stData)
		{
			if ( null != stData && 0 < stData.year) { return GetYear(stData.year); }
			return "-";
		}

		/// <summary>
		/// Keeps the last two digits, zero padded, after a backtick: 2015 gives `15 and 2007 gives
		/// `07. Zero or negative years give "-".
		/// </summary>
		public static string GetYear(int year)
		{
			if ( 0 < year)
			{
				int data = year;
				data = year % 100;
				return string.Format("`{0:D2}", data );
			}
			return "-";
		}

		public static string GetYearIcon(StaffBase stBase)
		{
			if ( null != stBase ) { return GetYearIcon(stBase.data); }
			return "-";
		}

		/// <summary>
		/// The year icon is a column of the kind table, so the lookup takes the staff's kind.
		/// </summary>
		public static string GetYearIcon(StaffData stData)
		{
			if ( null != stData ) { return GetYearIcon(stData.kind); }
			return "-";
		}

		/// <summary>
		/// Kinds of zero or below skip the table lookup, and a kind with no row also gives "-".
		/// </summary>
		public static string GetYearIcon(int kind)
		{
			if ( 0 < kind )
			{
				StaffDefineKindData data = StaffDefineKindTBL.GetData(kind);
				if (null != data) { return data.yearIcon; }
			}
			return "-";
		}

		//-----------------------------------------------------------------
		public static string GetGrade(StaffBase stBase)
		{
			if ( null != stBase ) { return GetGrade(stBase.grade); }
			return "-";
		}

		public static string GetGrade(StaffDefineGradeData gradeData)
		{
			// Grades show the localized short name, looked up by string id through Manage.Utility.
			if ( null != gradeData ) { return Manage.Utility.GetString(gradeData.shortNameID); }
			return "-";
		}

		/// <summary>
		/// Unlike the kind and year lookups, any grade value goes to the table; an unknown grade
		/// ends as "-" through the row overload.
		/// </summary>
		public static string GetGrade(int grade)
		{
			StaffDefineGradeData data = StaffDefineGradeTBL.GetData(grade);
			return GetGrade(data);
		}

		public static string GetGradeSpriteName(StaffDefineGradeData gradeData)
		{
			// Returns the grade icon sprite name straight from the row, not a localized string.
			if ( null != gradeData ) { return gradeData.gradeIconName; }
			return "-";
		}

		public static string GetGradeSpriteName(int grade)
		{
			StaffDefineGradeData data = StaffDefineGradeTBL.GetData(grade);
			return GetGradeSpriteName(data);
		}

		public static string GetGradeIcon(StaffBase stBase, UnitEnum.Size size)
		{
			if ( null != stBase ) { return GetGradeIcon(stBase.grade, size); }
			return "-";
		}

		/// <summary>
		/// Small and Medium both use the small main icon and Large the large one; any other size,
		/// or a missing row, gives "-".
		/// </summary>
		public static string GetGradeIcon(StaffDefineGradeData gradeData, UnitEnum.Size size)
		{
			if ( null != gradeData )
			{
				switch ( size )
				{
				case UnitEnum.Size.Small:
				case UnitEnum.Size.Medium: return gradeData.mainIcon_S;
				case UnitEnum.Size.Large : return gradeData.mainIcon_L;
				}
			}
			return "-";
		}

		public static string GetGradeIcon(int grade, UnitEnum.Size size)
		{
			StaffDefineGradeData data = StaffDefineGradeTBL.GetData(grade);
			return GetGradeIcon(data, size);
		}

		/// <summary>
		/// Small takes the small effect, while Medium and Large share the large one; other sizes
		/// give null.
		/// </summary>
		public static UIBase GetEffectGradeMainIcon(UnitEnum.Size sizeType)
		{
			switch (sizeType)
			{
			case UnitEnum.Size.Small:  return Resc.uiEffectGradeMainIcon_S;
			case UnitEnum.Size.Medium: return Resc.uiEffectGradeMainIcon_L;
			case UnitEnum.Size.Large : return Resc.uiEffectGradeMainIcon_L;
			}
			return null;
		}

		public static string GetGradeDeco(StaffBase stBase, UnitEnum.Size size)
		{
			if ( null != stBase ) { return GetGradeDeco(stBase.grade, size); }
			return "-";
		}

		/// <summary>
		/// Same size split as the main icon: Small and Medium read decoIcon_S, Large reads
		/// decoIcon_L.
		/// </summary>
		public static string GetGradeDeco(StaffDefineGradeData gradeData, UnitEnum.Size size)
		{
			if ( null != gradeData )
			{
				switch ( size )
				{
				case UnitEnum.Size.Small:
				case UnitEnum.Size.Medium: return gradeData.decoIcon_S;
				case UnitEnum.Size.Large : return gradeData.decoIcon_L;
				}
			}
			return "-";
		}

		public static string GetGradeDeco(int grade, UnitEnum.Size size)
		{
			StaffDefineGradeData data = StaffDefineGradeTBL.GetData(grade);
			return GetGradeDeco(data, size);
		}

		/// <summary>
		/// Same size mapping as GetEffectGradeMainIcon, applied to the deco effects.
		/// </summary>
		public static UIBase GetEffectGradeDecoIcon(UnitEnum.Size sizeType)
		{
			switch (sizeType)
			{
			case UnitEnum.Size.Small:  return Resc.uiEffectGradeDecoIcon_S;
			case UnitEnum.Size.Medium: return Resc.uiEffectGradeDecoIcon_L;
			case UnitEnum.Size.Large : return Resc.uiEffectGradeDecoIcon_L;
			}
			return null;
		}

		//-----------------------------------------------------------------
		public static string GetPosition(StaffBase stBase)
		{
			if ( null != stBase ) { return GetPosition(stBase.position); }
			return "-";
		}

		/// <summary>
		/// Position names are localized strings looked up by the row's name id.
		/// </summary>
		public static string GetPosition(StaffDefinePositionData positionData)
		{
			if ( null != positionData ) { return Manage.Utility.GetString(positionData.nameID); }
			return "-";
		}

		public static string GetPosition(int position)
		{
			StaffDefinePositionData data = StaffDefinePositionTBL.GetData(position);
			return GetPosition(data);
		}

		public static string GetPositionIcon(StaffBase stBase)
		{
			if ( null != stBase ) { return GetPositionIcon(stBase.position); }
			return "-";
		}

		public static string GetPositionIcon(StaffDefinePositionData posData)
		{
			if ( null != posData ){ return posData.iconName; }
			return "-";
		}

		public static string GetPositionIcon(int position)
		{
			StaffDefinePositionData data = StaffDefinePositionTBL.GetData(position);
			return GetPositionIcon(data);
		}

		public static Color GetPositionWidgetColor(StaffBase stBase)
		{
			if ( null != stBase ) { return GetPositionWidgetColor(stBase.position); }
			return Color.white;
		}

		public static Color GetPositionWidgetColor(StaffDefinePositionData posData)
		{
			// The color comes from the contents color table by the row's widget color id; a
			// missing row falls back to white.
			if ( null != posData ) { return ContentsColorTBL.GetColor(posData.widgetColorID); }
			return Color.white;
		}

		public static Color GetPositionWidgetColor(int position)
		{
			StaffDefinePositionData data = StaffDefinePositionTBL.GetData(position);
			return GetPositionWidgetColor(data);
		}

		//-----------------------------------------------------------------
		public static string GetKind(StaffBase stBase)
		{
			if ( null != stBase ) { return GetKind(stBase.kind); }
			return "-";
		}

		public static string GetKind(StaffDefineKindData kindData)
		{
			// Kind names are localized through Manage.Utility, like grade and position names.
			if ( null != kindData ) { return Manage.Utility.GetString(kindData.nameID); }
			return "-";
		}

		public static string GetKind(int kind)
		{
			StaffDefineKindData data = StaffDefineKindTBL.GetData(kind);
			return GetKind(data);
		}

		public static string GetKindMainIMG(StaffBase stBase, UnitEnum.CardKind type)
		{
			if ( null != stBase ) { return GetKindMainIMG(stBase.kind, type); }
			return "-";
		}

		/// <summary>
		/// Front, back and small cards each read their own main image column; other card kinds give
		/// "-".
		/// </summary>
		public static string GetKindMainIMG(StaffDefineKindData kindData, UnitEnum.CardKind type)
		{
			if ( null != kindData )
			{
				switch (type)
				{
				case UnitEnum.CardKind.FrontCard: return kindData.mainImg_F;
				case UnitEnum.CardKind.BackCard:  return kindData.mainImg_B;
				case UnitEnum.CardKind.SmallCard: return kindData.mainImg_S;
				}
			}
			return "-";
		}

		public static string GetKindMainIMG(int kind, UnitEnum.CardKind type)
		{
			StaffDefineKindData data = StaffDefineKindTBL.GetData(kind);
			return GetKindMainIMG(data, type);
		}

		public static string GetKindCoverIMG(StaffBase stBase, UnitEnum.CardKind type)
		{
			if ( null != stBase ) { return GetKindCoverIMG(stBase.kind, type); }
			return "-";
		}

		/// <summary>
		/// Front and back cards share the large cover image, and small cards use the small one.
		/// </summary>
		public static string GetKindCoverIMG(StaffDefineKindData kindData, UnitEnum.CardKind type)
		{
			if ( null != kindData )
			{
				switch (type)
				{
				case UnitEnum.CardKind.FrontCard:
				case UnitEnum.CardKind.BackCard : return kindData.coverImg_L;
				case UnitEnum.CardKind.SmallCard: return kindData.coverImg_S;
				}
			}
			return "-";
		}

		public static string GetKindCoverIMG(int kind, UnitEnum.CardKind type)
		{
			StaffDefineKindData data = StaffDefineKindTBL.GetData(kind);
			return GetKindCoverIMG(data, type);
		}

		public static string GetKindTopBarIMG(StaffBase stBase, UnitEnum.CardKind type)
		{
			if ( null != stBase ) { return GetKindTopBarIMG(stBase.kind, type); }
			return "-";
		}

		/// <summary>
		/// Same split as the cover image, applied to the top bar images.
		/// </summary>
		public static string GetKindTopBarIMG(StaffDefineKindData kindData, UnitEnum.CardKind type)
		{
			if ( null != kindData )
			{
				switch (type)
				{
				case UnitEnum.CardKind.FrontCard:
				case UnitEnum.CardKind.BackCard : return kindData.topBarImg_L;
				case UnitEnum.CardKind.SmallCard: return kindData.topBarImg_S;
				}
			}
			return "-";
		}

		public static string GetKindTopBarIMG(int kind, UnitEnum.CardKind type)
		{
			StaffDefineKindData data = StaffDefineKindTBL.GetData(kind);
			return GetKindTopBarIMG(data, type);
		}

		//-----------------------------------------------------------------
		public static string GetKindEmblemIMG(StaffBase stBase)
		{
			// Reads the staff's emblem row rather than its kind row.
			if ( null != stBase ) { return GetKindEmblemIMG(stBase.emblem); }
			return "-";
		}

		public static string GetKindEmblemIMG(StaffDefineEmblemData emblemData)
		{
			if ( null != emblemData ) { return emblemData.emblemIcon; }
			return "-";
		}

		public static string GetKindEmblemIMG(int emblem)
		{
			StaffDefineEmblemData data = StaffDefineEmblemTBL.GetData(emblem);
			return GetKindEmblemIMG(data);
		}

		/// <summary>
		/// Only kinds 3 and 4 have a label id; every other kind gives 0.
		/// </summary>
		public static int GetEffectLabel(int kind)
		{
			switch (kind)
			{
			case 3: return 974015;
			case 4: return 974016;
			}
			return 0;
		}

		public static string GetLockIconName(StaffBase stBase, bool bSmall = true)
		{
			// stBase must be non-null, because its isLock is read directly.
			return GetLockIconName(stBase.isLock, bSmall);
		}

		public static string GetLockIconName(byte bLock, bool bSmall = true)
		{
			// Any nonzero byte counts as locked.
			return GetLockIconName(( 0 < bLock ), bSmall);
		}

		public static string GetLockIconName(bool isLock, bool bSmall = true)
		{
			if ( isLock )
			{
				// bSmall, true by default, picks the _S variant of each sprite name.
				return (bSmall)? "CARD_ICON_005_S" : "CARD_ICON_005";
			}
			else
			{
				return (bSmall)? "CARD_ICON_007_S" : "CARD_ICON_007";
			}
		}

		public static string GetTrainingIconName (StaffBase stBase, bool bSmall = true)
		{
			if ( null == stBase ) return "-";
			return GetTrainingIconName(stBase.isTraining, bSmall);
		}

		public static string GetTrainingIconName (bool bTraining, bool bSmall = true)
		{
			if ( bTraining )
			{
				// Training uses its own pair of icons with the same small-by-default rule.
				return (bSmall)? "CARD_ICON_006_S" : "CARD_ICON_006";
			}
			else
			{
				return (bSmall)? "CARD_ICON_008_S" : "CARD_ICON_008";
			}
		}
	}


}
