/*
 * Collects static helpers the UI layer calls directly; none keeps state beyond singleton lookups.
 * UtilityUI maps list indexes and enchant levels to display choices, empties grids, builds texture
 * paths by asset type, picks a player record by game mode and reads per-language strings.
 * AppAtlas.Utility asks AssetLoader for an atlas prefab on every call and assigns it to a UISprite
 * before naming the sprite, and AppPrefeb.Utility loads step prefabs by id. Auction.App.Utility
 * toggles auction favorites, jumps to the recruit scene and builds fee-event text, while the
 * LANTENO classes each wrap one number and refuse add and sub when flagged at construction.
 */
using UnityEngine;

#region UI 정리 및 텍스처 변환 관련 유틸리티 클래스
public class UtilityUI
{
    public const int nMaxRecharter = 30;
    public const int nMaxOverall = 150;

    /// <summary>
    /// Shortcut to the shared UserBase instance; nothing else in this class reads it.
    /// </summary>
    public static UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    #region ***Common
    /// <summary>
    /// Alternates two slot backgrounds by row parity: indexes 0, 2 and 4 give "SLT_001", while 1
    /// and 3 give "SLT_002". A negative odd index also leaves a nonzero remainder, so it gets
    /// "SLT_002".
    /// </summary>
    public static string GetSlotBG(int listIndex)
    {
        return (listIndex % 2 == 0) ? string.Format("SLT_{0:D3}", 1) : string.Format("SLT_{0:D3}", 2);
    }

	/// <summary>
	/// Buckets an enchant level into five tiers with inclusive upper bounds. Zero or any negative
	/// value falls into Type1, 5 into Type3 and 10 into Type5. Anything above 10 returns None, so
	/// callers must handle None.
	/// </summary>
	public static eEnchantType GetEnchantStateType(int enchant)
	{
		if (enchant <= 1)		// 1단계
			return eEnchantType.Type1;
		else if (1 < enchant && enchant <= 3)   // 2~3 단계
			return eEnchantType.Type2;
		else if (3 < enchant && enchant <= 6)	// 4~6 단계
			return eEnchantType.Type3;
		else if (6 < enchant && enchant <= 9)	// 7~9 단계
			return eEnchantType.Type4;
		else if (9 < enchant && enchant <= 10)	// 10
			return eEnchantType.Type5;
		else
			return eEnchantType.None;
	}
	#endregion

    /// <summary>
    /// Destroys every child of the grid at once and then relayouts it. A grid with no children
    /// returns early and Reposition is not called.
    /// </summary>
    public static void ClearGridList(UIGrid grid)
    {
        if(grid.transform.childCount == 0) { return; }

        // Counts down from the last index, so each immediate destroy, which removes a child right
        // away, does not shift the indexes still to be visited.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            var _temp = grid.GetChild(i);
            
            if (_temp != null)
            {
                GameObject.DestroyImmediate(_temp.gameObject);
            }

            grid.repositionNow = true;
        }

        // One Reposition after all children are gone recomputes the layout of the emptied grid.
        grid.Reposition();
    }

    #region ***Texture File Load
    /// <summary>
    /// Builds the path "Texture/&lt;folder&gt;/&lt;name&gt;" from the asset type, so Texture_Logo
    /// with "A01" becomes "Texture/Emblem/A01". A type outside the six cases leaves the path null
    /// when it reaches the loader.
    /// </summary>
    public static Texture2D GetTextureByType(ASSET_TYPE eType, string strIconName)
    {
        string strResourcePath = null;

        switch (eType)
        {
            case ASSET_TYPE.Texture_Icon:
                strResourcePath = string.Format(@"Texture/Icon/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Banner:
                strResourcePath = string.Format(@"Texture/Banner/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Logo:
                strResourcePath = string.Format(@"Texture/Emblem/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Guide:
                strResourcePath = string.Format(@"Texture/Guide/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_StaffRoll:
                strResourcePath = string.Format(@"Texture/StaffRoll/{0}", strIconName);
                break;
            case ASSET_TYPE.Texture_Emoticon:
                strResourcePath = string.Format(@"Texture/Emoticon/{0}", strIconName);
                break;
        }
        
        return AssetLoader.LoadAsset<Texture2D>(strResourcePath);
    }
    #endregion

    /// <summary>
    /// Season mode looks up the stored record by team and by the player's unique id. The five
    /// listed non-season modes wrap the player in a fresh RealRecord. Any other mode returns null,
    /// so callers must check for it. playerBase must not be null for Season, because its uniqueID
    /// is read there.
    /// </summary>
    public static IRecord GetRecordByMode(Match.GameMode gameMode, int teamID, PlayerBase playerBase)
    {
        switch (gameMode)
        {
            case Match.GameMode.Season:
                return Season.Utility.GetPlayerRecord(teamID, playerBase.uniqueID);

            case Match.GameMode.Versus:
            case Match.GameMode.TurnVersus:
            case Match.GameMode.Tutorial:
            case Match.GameMode.HomerunMode:
            case Match.GameMode.Editor:
                return new RealRecord(playerBase);
        }

        return null;
    }
    
    /// <summary>
    /// A year of zero or less selects the fixed string 910165. A positive year is reduced by
    /// Manage.Utility.GetPlayerSubYear and inserted into format string 910164.
    /// </summary>
    public static string GetRecordTypeName(int playerYear)
    {
        if (playerYear <= 0)
        {
            return Manage.Utility.GetString(910165);
        }

        return Manage.Utility.GetStringFormat(910164, Manage.Utility.GetPlayerSubYear(playerYear));
    }

    /// <summary>
    /// Indexes the array by the numeric value of the current language setting, so it needs one
    /// entry per language in enum order. An array too short for the current setting throws an index
    /// exception.
    /// </summary>
    public static string GetCurrentLanguageString(string[] str)
    {
        return str[(int)GameSetting.Language];
    }
}
#endregion

#region ***AtlasSprite Utility


namespace AppAtlas
{
    static class Utility
    {
        #region MainBanner
        /// <summary>
        /// Loads the main banner prefab and returns its UIAtlas, or null when the prefab does not
        /// load. It loads the same prefab that AtlasType.BannerMain resolves to, so SetMainBanner
        /// and SetSprite with BannerMain end on the same atlas.
        /// </summary>
        static UIAtlas GetMainBannerAtlas()
        {
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIBanner", "A_MAINBANNER");
            return null == go ? null : go.GetComponent<UIAtlas>();
        }

        /// <summary>
        /// Assigns the atlas before setting the sprite name, so the name is looked up in the banner
        /// atlas. A null sprite is returned untouched, and a failed load still assigns a null
        /// atlas. The three banner setters below follow the same steps.
        /// </summary>
        public static UISprite SetMainBanner(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = GetMainBannerAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }
        #endregion



        #region EventBanner
        static UIAtlas GetEventBannerAtlas()
        {
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIBanner", "A_EVENTBANNER");
            return null == go ? null : go.GetComponent<UIAtlas>();
        }

        public static UISprite SetEventBanner(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = GetEventBannerAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }
        #endregion

        #region SpacialCYVERABanner
        /// <summary>
        /// No AtlasType case maps to this prefab, so it can be reached only through
        /// SetSpacialBanner.
        /// </summary>
        static UIAtlas GetSpacialBannerAtlas()
        {
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIBanner", "A_SPACIAL_SHOP");
            return null == go ? null : go.GetComponent<UIAtlas>();
        }

        public static UISprite SetSpacialBanner(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = GetSpacialBannerAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }
        #endregion


        #region OverallBanner
        /// <summary>
        /// Loads the same prefab that AtlasType.ShopOverall resolves to, so SetOverallBanner and
        /// SetSprite with ShopOverall give the same atlas.
        /// </summary>
        static UIAtlas GetOverallBannerAtlas()
        {
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIBanner", "A_OVERALL_SHOP");
            return null == go ? null : go.GetComponent<UIAtlas>();
        }

        public static UISprite SetOverallBanner(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = GetOverallBannerAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }
        #endregion


        #region PatchAtlas
        /// <summary>
        /// Patch Atlas
        /// 
        /// </summary>        

        public static UIAtlas GetPatchAtlas(AtlasType type)
        {
            // Type names missing from both switches give empty path or name.
            GameObject go = AssetLoader.LoadAsset<GameObject>(GetResourcePath(type), GetResorceName(type));
            return null == go ? null : go.GetComponent<UIAtlas>();
        }

        /// <summary>
        /// Builds the folder from the team number, so team 3 loads "UIMain/3" with asset name
        /// "A_MainMenuTeam"; the result depends only on teamNo.
        /// </summary>
        public static UIAtlas GetMainAtlas(AtlasType type, int teamNo)
        {
            GameObject go = AssetLoader.LoadAsset<GameObject>(string.Format("UIMain/{0}", teamNo), "A_MainMenuTeam");
            return null == go ? null : go.GetComponent<UIAtlas>();
        }

        /// <summary>
        /// Works for any AtlasType listed in both lookup switches below. A null sprite is returned
        /// unchanged.
        /// </summary>
        public static UISprite SetSprite(AtlasType type, UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = GetPatchAtlas(type);
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        public static UISprite SetMainSprite(AtlasType type, UISprite ui, string name, int teamNo, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = GetMainAtlas(type, teamNo);
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        /// <summary>
        /// Must stay in step with GetResorceName: a type added to one switch but not the other gets
        /// a path without a name, or a name without a path. The three card types share one folder
        /// and differ only by asset name.
        /// </summary>
        static string GetResourcePath(AtlasType type)
        {
            switch (type)
            {
                case AtlasType.TeamSymbol: return "UIAtlas";
                case AtlasType.PlayerCardIcon: return "UIPlayerCard/CardAtlas";
                case AtlasType.PlayerCardFrontBG: return "UIPlayerCard/CardAtlas";
                case AtlasType.PlayerCardBackBG: return "UIPlayerCard/CardAtlas";
                case AtlasType.BannerMain: return "UIBanner";
                case AtlasType.BannerEvent: return "UIBanner";
                case AtlasType.ShopOverall: return "UIBanner";
            }
            return string.Empty;
        }

        static string GetResorceName(AtlasType type)
        {
            switch (type)
            {
                case AtlasType.TeamSymbol: return "A_TeamSymbol";
                case AtlasType.PlayerCardIcon: return "A_PlayerCardIcon";
                case AtlasType.PlayerCardFrontBG: return "A_PlayerCardBG";
                case AtlasType.PlayerCardBackBG: return "A_PlayerCardBackBG";
                case AtlasType.BannerMain: return "A_MAINBANNER";
                case AtlasType.BannerEvent: return "A_EVENTBANNER";
                case AtlasType.ShopOverall: return "A_OVERALL_SHOP";
            }
            return string.Empty;
        }
        #endregion
    }
}
#endregion


namespace AppPrefeb
{
    public static class Utility
    {
        /// <summary>
        /// Loads the step prefab named by id under UIMain/Step, so id 7 asks for "Step_7".
        /// </summary>
        public static GameObject GetStepMissionPrefeb(int id)
        {
            return AssetLoader.LoadAsset<GameObject>("UIMain/Step", string.Format("Step_{0}", id));
        }

    }
}

namespace Auction.App
{
    static class Utility
    {
        /// <summary>
        /// The favorite helpers go through this shortcut, while the scene-jump helpers reach the
        /// same singleton directly.
        /// </summary>
        public static AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

        /// <summary>
        /// Toggles the player's favorite flag. The server request is sent and the local set is
        /// changed right after in the same call, with no reply checked. Only the adding branch also
        /// resets the user's previous-exchange state and writes a bookmark log.
        /// </summary>
        public static bool ApplyFavoritePlayer(int playerID)
        {
            if(auctionMgr.IsFavorite(playerID))
            {
                Net.GProtocol.OnSend_N_AUCTION_FAVORITE_REMOVE(playerID);
                auctionMgr.RemoveFavorite(playerID);
            }
            else
            {
                Net.GProtocol.OnSend_N_AUCTION_FAVORITE_ADD(playerID);

                Singleton<UserBase>.Inst.InitPrevExchange();
                Log.LogSystem.OnSend_Bookmark_Log(playerID);

                auctionMgr.AddFavorite(playerID);
            }
            
            // The returned state is read again from the manager rather than assumed. It picks
            // message 933111 when the player is now a favorite and 933112 when not, shown for 1.5
            // seconds.
            bool bIsFavorite = auctionMgr.IsFavorite(playerID);

            MessageUI.Active(bIsFavorite ? 933111 : 933112, 1.5f, true);

            // When the recruit scene is showing its auction Favorite state, ChangeState is called
            // again with that same state after the toggle. Any other scene or state is left alone.
            PlayerRecruitScene currScene = AppScene.scene as PlayerRecruitScene;
            if ( null != currScene )
            {
                PlayerRecruitAuctionScene sceneCore = currScene.sceneMgr.currentObject as PlayerRecruitAuctionScene;
                if( null != sceneCore && sceneCore.currStat == PlayerRecruit.AuctionState.Favorite)
                {
                    sceneCore.ChangeState(sceneCore.currStat);
                }
            }

            return bIsFavorite;
        }

        public static bool IsFavorite(int playerID)
        {
            return auctionMgr.IsFavorite(playerID);
        }

        public static void AddFavorite(int playerID)
        {
            auctionMgr.AddFavorite(playerID);
        }

        public static void RemoveFavorite(int playerID)
        {
            auctionMgr.RemoveFavorite(playerID);
        }

        /// <summary>
        /// Looks up the owned card by unique id and queues its playerID, not the unique id, as the
        /// only search target before loading the recruit scene. An id of zero or less skips the
        /// lookup and shows message 933097.
        /// </summary>
        public static void SearchPlayerOtherScene(int uID)
        {
            PlayerBase playerBase = 0 < uID ? Singleton<CardManager>.Inst.FindCard(uID) : null;

            if (playerBase != null)
            {
                Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();

                // The scene loads only when the id is accepted into the list; a rejected id does
                // not load the scene.
                if (Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID(playerBase.playerID))
                {
                    AppScene.Load(SceneType.PlayerRecruitScene, 1, false);
                }
            }
            else
            {
                MessageUI.Active(933097, 3.0f, true); //"검색할 선수 정보가 없습니다."
            }
        }

        /// <summary>
        /// Makes the same jump as SearchPlayerOtherScene but takes the player id directly, and
        /// shows no message when the id is not accepted.
        /// </summary>
        public static void OnAuctonMove(int playerID)
        {
            Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();

            if (Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID(playerID))
            {
                AppScene.Load(SceneType.PlayerRecruitScene, 1, false);
            }
        }

        /// <summary>
        /// Turns a fee proportion into event text. 0 gives null. A value below the
        /// MarketSellingConcession table value formats 933169 with that value, and anything at or
        /// above it gives the fixed string 933170. If the table held 30, 20 would format with 20,
        /// while 30 or 45 would take 933170.
        /// </summary>
        public static string GetFeesEventInfoByProport(int value)
        {
            if (value == 0)
            {
                return null;
            }
            else if (value < GameCommonTBL.GetData(GameCommonData.MarketSellingConcession))
            {
                return Manage.Utility.GetStringFormat(933169, value);
            }
            else
            {
                return Manage.Utility.GetString(933170);
            }
        }

        /// <summary>
        /// Returns null when the player has no fee row. Otherwise it adds the row's proportion to
        /// the lobby event percentage, so 10 plus 5 passes 15 on. A sum of exactly 0 also yields
        /// null.
        /// </summary>
        public static string GetFeesEventInfoByPlayerID(int playerID)
        {
            var marketFesdata = MarketFeesTBL.GetData(playerID);
            if(marketFesdata == null)
            {
                return null;
            }

            var totalFees = marketFesdata.feesProport + auctionMgr.lobbyInfo.btEventPer;
            return GetFeesEventInfoByProport(totalFees);
        }
    }
}

namespace LANTENO
{
    public static class LanteNoSet
    {
        /// <summary>
        /// Logs the message as an error, pauses the editor's play mode and returns false, so a
        /// caller can return that result directly.
        /// </summary>
        public static bool LogBreak(string log)
        {
            Debug.LogError(log);
            Debug.Break();

            return false;
        }


        public static bool isSecurity = true;
    }
    /// <summary>
    /// Holds one byte, starting at 0. The flag fixed in the constructor forbids add and sub: they
    /// log, pause and return false without changing the value, while set and get work either way.
    /// The short, int, long and float classes below repeat this contract for their own types.
    /// </summary>
    public class LanteNoByte
    {
        byte oVar;
        bool isSp;

        public LanteNoByte(bool bIsSp = false)
        {
            this.oVar = 0;
            this.isSp = bIsSp;
        }

        public byte get()
        {
            return this.oVar;
        }

        /* 일반변수의 처리 */
        public bool set(byte value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(byte value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoByte : add isn't possible");
            }

            // Compound assignment narrows the result back to a byte, so without overflow checking
            // it wraps: 250 plus 10 stores 4, and 3 minus 5 stores 254.
            this.oVar += value;
            return true;
        }

        public bool sub(byte value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoByte : sub isn't possible");
            }

            this.oVar -= value;
            return true;
        }
    };

    public class LanteNoShort
    {
        short oVar;
        bool isSp;

        public LanteNoShort(bool bIsSp = false)
        {
            this.oVar = 0;
            this.isSp = bIsSp;
        }

        public short get()
        {
            return this.oVar;
        }

        /* 일반변수의 처리 */
        public bool set(short value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(short value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoShort : add isn't possible");
            }

            // Wraps the same way as the byte version without overflow checking, so 32767 plus 1
            // stores -32768.
            this.oVar += value;
            return true;
        }

        public bool sub(short value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoShort : sub isn't possible");
            }

            this.oVar -= value;
            return true;
        }
    };

    public class LanteNoInt
    {
        int oVar;
        bool isSp;

        public LanteNoInt(bool bIsSp = false)
        {
            this.oVar = 0;
            this.isSp = bIsSp;
        }

        public int get()
        {
            return this.oVar;
        }

        /* 일반변수의 처리 */
        public bool set(int value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(int value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoInt : add isn't possible");
            }
                
            // Without overflow checking, int.MaxValue plus 1 stores int.MinValue; the long version
            // behaves the same way.
            this.oVar += value;
            return true;
        }

        public bool sub(int value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoInt : sub isn't possible");
            }

            this.oVar -= value;
            return true;
        }
    };

    public class LanteNoLong
    {
        long oVar;
        bool isSp;

        public LanteNoLong(bool bIsSp = false)
        {
            this.oVar = 0;
            this.isSp = bIsSp;
        }

        public long get()
        {
            return this.oVar;
        }

        public bool set(long value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(long value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoLong : add isn't possible");
            }

            this.oVar += value;
            return true;
        }

        public bool sub(long value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoLong : sub isn't possible");
            }

            this.oVar -= value;
            return true;
        }
    };

    public class LanteNoFloat
    {
        float oVar;
        bool isSp;

        public LanteNoFloat(bool bIsSp = false)
        {
            this.oVar = 0.0f;
            this.isSp = bIsSp;
        }

        public float get()
        {
            return this.oVar;
        }

        /* 일반변수의 처리 */
        public bool set(float value)
        {
            this.oVar = value;
            return true;
        }

        public bool add(float value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoFloat : add isn't possible");
            }

            // Float arithmetic does not wrap; very large results lose precision or become infinity
            // instead.
            this.oVar += value;
            return true;
        }

        public bool sub(float value)
        {
            if (this.isSp == true)
            {
                return LanteNoSet.LogBreak("LanteNoFloat : sub isn't possible");
            }

            this.oVar -= value;
            return true;
        }
    };
}
