/*
 * Static club helpers with no fields of their own, grouped into five kinds of work. Emblem keys
 * pack four byte IDs into one int, and matching methods unpack them. Lookups turn IDs into
 * localized text, colors and textures through data tables and AssetLoader paths. Comparers and
 * filters for List.Sort order clubs, members, missions, buffs and occupation-war data. Buff math
 * and member counts read the shared ClubManager singleton, occupation-war settings persist through
 * PlayerPrefs, and match helpers change the teams and game loader held by a Match.DataManager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Club
{

	public static class Utility
	{
		/// <summary>
		/// 클럽 아이콘키(대표,스킨) 생성
		/// </summary>
		/// <param name="iconID"></param>
		/// <param name="skinID"></param>
		public static int MakeEmblemKey(byte iconID, byte designID, byte designColorID, byte skinID)
		{
			// Each byte takes its own 8-bit lane, icon lowest and skin highest; e.g. icon 3,
			// design 1, color 2, skin 4 gives 3 | 256 | 131072 | 67108864 = 67240195 (0x04020103).
			// A skin ID of 128 or more sets the sign bit, so the key is negative, but the bit
			// pattern still unpacks the same.
			return iconID | (designID << 8) | (designColorID << 16) | (skinID << 24);
		}

		public static byte MakeEmblemIconID(int emblemKey)
		{
			// BitConverter returns the bytes in machine order; on a little-endian machine index 0
			// is the lowest byte, which is where MakeEmblemKey put iconID.
			byte[] data = BitConverter.GetBytes( emblemKey );
			return data[0];
		}

		public static byte MakeEmblemDesignID(int emblemKey)
		{
			byte[] data = BitConverter.GetBytes( emblemKey );
			return data[1];
		}

		public static byte MakeEmblemDesignColorID(int emblemKey)
		{
			byte[] data = BitConverter.GetBytes( emblemKey );
			return data[2];
		}

		public static byte MakeEmblemSkinID(int emblemKey)
		{
			byte[] data = BitConverter.GetBytes( emblemKey );
			return data[3];
		}

		public static void MakeEmblemIDs(int emblemKey, out byte iconID, out byte designID, out byte designColorID, out byte skinID)
		{
			// One GetBytes call feeds all four outputs, giving the same result as calling the four
			// single-byte accessors separately.
			byte[] data = BitConverter.GetBytes( emblemKey );

			iconID = data[0];
			designID = data[1];
			designColorID = data[2];
			skinID = data[3];
		}

		/// <summary>
		/// 클럽 등급이 랭크 마크가 있는지?
		/// </summary>
		/// <param name="rank"></param>
		/// <returns></returns>
		public static bool IsEmblemRank(int rank)
		{
			// A rank counts as having a mark exactly when the rank-color table holds a row for it.
			return ClubEmblemRankColorTBL.IsData( rank );
		}

		/// <summary>
		/// 클럽 랭크 이미지
		/// </summary>
		public static string MakeEmblemLv(int lv, bool isWinner)
		{
			return ClubEmblemLevelImageTBL.GetData( lv );
		}

		/// <summary>
		/// 클럽 등급 색상(banner)
		/// </summary>
		/// <param name="rank"></param>
		/// <returns></returns>
		public static Color MakeEmblemRankColor(int rank)
		{
			// Two table hops: the rank picks a color line ID, and that ID picks the actual Color
			// from the shared contents color table.
			int lineID = ClubEmblemRankColorTBL.GetData( rank );
			return ContentsColorTBL.GetColor( lineID );
		}

		/// <summary>
		/// 클럽 대표 아이콘
		/// </summary>
		/// <param name="uID"></param>
		/// <returns></returns>
		public static Texture2D GetEmblemIcon(byte uID)
		{
			// ID 0 means no emblem is chosen, so no table lookup or asset load is attempted; a
			// missing table row also yields null.
			if(uID <= 0) {
				return null;
			}
			EmblemDesignData data = ClubEmblemDesignTBL.GetData( uID );
			if(data != null) {
				return GetEmblemIcon( data.rescName );
			}
			return null;
		}

		public static Texture2D GetEmblemIcon(string rescName)
		{
			// The resource name from the design table is appended to the emblem folder, so table
			// names must match asset names under that folder.
			string path = string.Format("Texture/Club/Emblem/{0}", rescName );
			return AssetLoader.LoadAsset<Texture2D>( path );
		}

		/// <summary>
		/// 클럽 대표 배경 색상
		/// </summary>
		/// <param name="uID"></param>
		/// <returns></returns>
		public static Color GetEmblemBGColor(byte uID)
		{
			// White is the neutral fallback both for ID 0 and for an ID with no table row, so
			// callers can tint without a null check.
			if(uID <= 0) {
				return Color.white;
			}
			EmblemBackColorData data = ClubEmblemBackColorTBL.GetData( uID );
			if(data != null) {
				return data.color;
			}
			return Color.white;
		}

		/// <summary>
		/// 클럽 배경 도안
		/// </summary>
		/// <param name="uID"></param>
		/// <returns></returns>
		public static string GetEmblemBGDesign(byte uID)
		{
			if(uID <= 0) {
				return null;
			}
			// Unlike the icon and skin lookups, this returns only the resource name and loads no
			// texture.
			EmblemBackDesignData data = ClubEmblemBackDesignTBL.GetData( uID );
			if(data != null) {
				return data.rescName;
			}
			return null;
		}

		/// <summary>
		/// 클럽 배경
		/// </summary>
		/// <param name="uID"></param>
		/// <returns></returns>
		public static Texture2D GetEmblemBGSKin(byte uID)
		{
			if(uID <= 0) {
				return null;
			}
			EmblemBackSkinData data = ClubEmblemBackSkinTBL.GetData( uID );
			if(data != null) {
				return GetEmblemBGSKin( data.rescName );
			}

			return null;
		}

		public static Texture2D GetEmblemBGSKin(string rescName)
		{
			// Background skins live in their own folder, separate from the emblem icons loaded
			// above.
			string path = string.Format("Texture/Club/BackGround/{0}", rescName );
			return AssetLoader.LoadAsset<Texture2D>( path );
		}
		/// <summary>
		/// 버프 아이콘
		/// </summary>
		public static Texture2D GetBuffIcon(int uID)
		{
			if(uID <= 0) {
				return null;
			}
			// Two table hops: the club buff row names an item, and the icon is that item's icon; a
			// missing row at either step gives null.
			ClubBuffData data = ClubBuffTBL.GetData( uID );
			if(data != null) {
				ItemTBLData itemData = ItemTBL.GetData( data.itemUID );
				if(itemData != null) {
					return GetBuffIcon( itemData.itemIcon );
				}
			}
			return null;
		}

		public static Texture2D GetBuffIcon(string rescName)
		{
			return AssetLoader.LoadAsset<Texture2D>( string.Format("Texture/Icon/{0}", rescName ) );
		}

		/// <summary>
		/// 클럽 권한 이름을 반환한다.
		/// </summary>
		/// <param name="auth"></param>
		public static string GetAuthName(ClubMemberLevel auth)
		{
			ClubAuthData data = ClubAuthorityTBL.GetData( (int)auth );
			if(data == null) {
				// With no authority row, the numeric level value is shown as text instead of a
				// localized name.
				return ((int)auth).ToString();
			}
			return Manage.Utility.GetString( data.nameID );
		}

		/// <summary>
		/// 클럽 권한 이미지를 반환한다
		/// </summary>
		/// <param name="auth"></param>
		/// <returns></returns>
		public static string GetAuthImage(ClubMemberLevel auth)
		{
			ClubAuthData data = ClubAuthorityTBL.GetData( (int)auth );
			if(data == null) {
				// Returns "-" instead of null for an unknown level; SetAuthImage checks for it.
				return "-";
			}
			return data.iconName;
		}

		/// <summary>
		/// 클럽 권한 image 셋팅
		/// </summary>
		/// <param name="sprite"></param>
		/// <param name="auth"></param>
		/// <returns></returns>
		public static bool SetAuthImage(UISprite sprite, ClubMemberLevel auth, bool bPixelPerfect = false)
		{
			if(sprite == null) {
				return false;
			}
			string imageName = GetAuthImage( auth );
			if(string.IsNullOrEmpty( imageName ) || imageName == "-") {
				return false;
			}

			// All authority icons come from one atlas, so the atlas is set before the sprite name
			// that indexes into it.
			sprite.atlas = Manage.Utility.GetUIAtlas( "A_ClubAuthIcon" );
			sprite.spriteName = imageName;
			sprite.MarkAsChanged();
			if(bPixelPerfect) {
				// Optional resize to the sprite's native pixel size, applied only after the new
				// sprite name is in place.
				sprite.MakePixelPerfect();
			}

			// Returns true once the sprite is set.
			return true;
		}

		/// <summary>
		/// 다음 레벨에 필요한 경험치(잘못된 정보:0)
		/// </summary>
		/// <param name="curLevel"></param>
		/// <returns></returns>
		public static long GetExpForNextLevel(int curLevel)
		{
			// The table is keyed by the level being reached; e.g. curLevel 4 reads the row for
			// level 5, and past the last row the result is 0.
			ClubLevelUpData data = ClubLevelUpTBL.GetData( curLevel + 1 );
			return (null != data) ? data.levelUpExp : 0;
		}

		/// <summary>
		/// 해당 권한이 있는가?
		/// </summary>
		/// <param name="authType"></param>
		/// <param name="level"></param>
		/// <returns></returns>
		public static bool IsAuth(ClubAuthority authType, ClubMemberLevel level)
		{
			return ClubAuthorityTBL.IsAuthority( (int)level, authType );
		}

		/// <summary>
		/// 클럽 가입 권한별 인원을 반환한다.
		/// </summary>
		/// <param name="level"></param>
		public static int GetAuthMemberCount(ClubMemberLevel level)
		{
			// Counts come from the member list held by the ClubManager singleton, so the result
			// reflects whatever that list currently holds.
			return Singleton<ClubManager>.Inst.members.GetAuthLevelCount(level);
		}

		public static string GetJoinTypeName(JoinType joinType)
		{
			switch (joinType)
			{
				case JoinType.Signup:
					return Manage.Utility.GetString( 970013 );
				case JoinType.Auto:
					return Manage.Utility.GetString( 970014 );
				case JoinType.Reject:
					return Manage.Utility.GetString( 970257 );
			}

			// Join types not listed above get null rather than a label.
			return null;
		}

		public static string GetAccessTypeName(AccessType accessType)
		{
			switch(accessType) {
				case AccessType.Public:
					return Manage.Utility.GetString( 970030 );
				case AccessType.Private:
					return Manage.Utility.GetString( 970031 );
			}

			return null;
		}

		/// <summary>
		/// 기본 국가 ID를 반환한다.
		/// </summary>
		/// <returns></returns>
		public static byte GetDefualtNationID()
		{
			// The default nation is the first NA-continent entry after sorting by the table's own
			// alignment comparer; with no entries the result is 0.
			List<TeamNationData> listTemp = TeamCreateNationTBL.GetTeamNationBycontinent( TeamNationData.continent.NA );
			if(listTemp == null || listTemp.Count <= 0) {
				return 0;
			}

			listTemp.Sort( TeamCreateNationTBL.CompareByAlign );
			// nationID is cast to byte, which keeps only its low 8 bits.
			return (byte)listTemp[0].nationID;
		}

		/// <summary>
		/// 초를 시간으로 변환
		/// </summary>
		/// <param name="sec"></param>
		/// <returns></returns>
		public static DateTime GetLocalTime(int sec)
		{
			TimeSpan interv = new TimeSpan(0, 0, sec);
			if(TimeSpan.MinValue == interv) {
				return DateTime.MinValue;
			} else if(TimeSpan.MaxValue == interv) {
				return DateTime.MaxValue;
			}

			// Treats sec as seconds elapsed and counts back from the current local time; e.g. sec
			// 3600 gives the local time one hour ago.
			return DateTime.Now - interv;
		}
		#region Sorting Function
		/// <summary>
		/// Point로 정렬기준
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public static int SortClub_APointDesc(ClubBase lhs, ClubBase rhs)
		{
			// Desc comparers return -1 when lhs holds the larger value so it sorts first; the Asc
			// twins below mirror the signs.
			if(lhs.actionPoint > rhs.actionPoint) {
				return -1;
			} else if(lhs.actionPoint < rhs.actionPoint) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_APointAsc(ClubBase lhs, ClubBase rhs)
		{
			if(lhs.actionPoint < rhs.actionPoint) {
				return -1;
			} else if(lhs.actionPoint > rhs.actionPoint) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_AccAPointDesc(ClubBase lhs, ClubBase rhs)
		{
			// This pair orders by clubExp, not by actionPoint.
			if( lhs.clubExp > rhs.clubExp ) {
				return -1;
			} else if( lhs.clubExp < rhs.clubExp ) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_AccAPointAsc(ClubBase lhs, ClubBase rhs)
		{
			if( lhs.clubExp < rhs.clubExp ) {
				return -1;
			} else if( lhs.clubExp > rhs.clubExp ) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_MemberDesc(ClubBase lhs, ClubBase rhs)
		{
			if(lhs.curMemberCnt > rhs.curMemberCnt) {
				return -1;
			} else if(lhs.curMemberCnt < rhs.curMemberCnt) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_MemberAsc(ClubBase lhs, ClubBase rhs)
		{
			if(lhs.curMemberCnt < rhs.curMemberCnt) {
				return -1;
			} else if(lhs.curMemberCnt > rhs.curMemberCnt) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_OverallDesc(ClubBase lhs, ClubBase rhs)
		{
			if(lhs.overall > rhs.overall) {
				return -1;
			} else if(lhs.overall < rhs.overall) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_OverallAsc(ClubBase lhs, ClubBase rhs)
		{
			if(lhs.overall < rhs.overall) {
				return -1;
			} else if(lhs.overall > rhs.overall) {
				return 1;
			}

			return 0;
		}

		public static int SortClub_CreateDateDesc(ClubBase lhs, ClubBase rhs)
		{
			return 0;
		}

		/// <summary>
		/// 클럽 순위 이벤트 정렬
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public static int SortRank(ClubRank lhs, ClubRank rhs)
		{
			// Lower rank value sorts first.
			if(lhs.rank < rhs.rank) {
				return -1;
			} else if(lhs.rank > rhs.rank) {
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// 가입 방식 필터
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public static bool FilterJoinType_Sign(ClubBase val)
		{
			// A null club never passes, so the predicate is safe to use directly with FindAll.
			return ( val != null && val.joinType == JoinType.Signup ) ? true : false;
		}

		public static bool FilterJoinType_Auto(ClubBase val)
		{
			return ( val != null && val.joinType == JoinType.Auto ) ? true : false;
		}

		#endregion userKey 오름차순
		public static int CompareByUserKeyAsc(User left, User right)
		{
			// Asc comparers return 1 when left is larger, putting smaller values first.
			if(left.userKey > right.userKey) {
				return 1;
			} else if(left.userKey < right.userKey) {
				return -1;
			}
			return 0;
		}

		public static int CompareByAccExpAsc(User left, User right)
		{
			if(left.accExp > right.accExp) {
				return 1;
			} else if(left.accExp < right.accExp) {
				return -1;
			}
			return 0;
		}

		public static int CompareByAccExpDesc(User left, User right)
		{
			// Signs flipped relative to CompareByAccExpAsc, so higher accExp sorts first.
			if(left.accExp < right.accExp) {
				return 1;
			} else if(left.accExp > right.accExp) {
				return -1;
			}

			return 0;
		}

		public static int CompareByWeekExpAcs(User left, User right)
		{
			if(left.weekEXP > right.weekEXP) {
				return 1;
			} else if(left.weekEXP < right.weekEXP) {
				return -1;
			}
			return 0;
		}

		public static int CompareByPrevWeekExpAsc(User left, User right)
		{
			if( left.prevWeekExp> right.prevWeekExp )
			{
				return 1;
			}
			else if(left.prevWeekExp < right.prevWeekExp)
			{
				return -1;
			}
			return 0;
		}
		public static int CompareByDonateMoney(User left, User right)
		{
			// Higher donations sort first even though the name gives no direction.
			if(left.donateMoney > right.donateMoney) {
				return -1;
			} else if(left.donateMoney < right.donateMoney) {
				return 1;
			}
			return 0;
		}
		
		public static int CompareByRankAcs(User left, User right)
		{
			if( left.rank > right.rank ) {
				return 1;
			} else if( left.rank < right.rank ) {
				return -1;
			}

			return 0;
		}

		public static int CompareByOverallAcs(User left, User right)
		{
			if(left.overall > right.overall) {
				return 1;
			} else if(left.overall < right.overall) {
				return -1;
			}

			return 0;
		}

		#region 멀티 비교 함수
		public static int RankMemberByAccExp( User left, User right )
		{
			// Higher accExp first; members tied on accExp are ordered by earlier joinDate first.
			int ret = CompareByAccExpDesc( left, right );
			if( ret == 0 )
			{
				if(left.joinDate > right.joinDate)
				{
					return 1;
				}
				else if(left.joinDate < right.joinDate)
				{
					return -1;
				}
			}

			return ret;
		}

		public static bool MultiCompare(List<User> members, SortType sort, bool bReverse = false)
		{
			// A null or empty list returns false without sorting; any other list returns true,
			// even for a SortType with no case, which leaves the order unchanged.
			if(members == null || members.Count <= 0 ) {
				return false;
			}

			switch(sort)
			{
				case SortType.UserKey:
					members.Sort( CompareByUserKeyAsc );
					break;
				case SortType.Rank:
					members.Sort( CompareMultiByRankAcs );
					break;
				case SortType.AccExp:
					members.Sort( CompareMultiByAccExpAcs );
					break;
				case SortType.WeekExp:
					members.Sort( CompareMultiByWeekExpAcs );
					break;
				case SortType.PrevWeekExp:
					members.Sort(CompareMultiByPrevWeekExpAcs);
					break;
				case SortType.Overall:
					members.Sort( CompareMultiByOverallAcs );
					break;
			}

			// Reversal runs after the ascending sort, so the tie-breaker order is reversed along
			// with the main key.
			if( bReverse )
			{
				members.Reverse();
			}

			return true;
		}

		public static int CompareMultiByRankAcs(User left, User right)
		{
			int ret = CompareByRankAcs( left, right );
			if(ret == 0) {
				// List.Sort is not stable, so the final userKey comparison gives members that tie
				// on the earlier keys a fixed order.
				ret = CompareByUserKeyAsc( left, right );
			}
			return ret;
		}

		public static int CompareMultiByAccExpAcs(User left, User right)
		{
			// Three-level key: accExp, then rank, then userKey, all ascending.
			int ret = CompareByAccExpAsc( left, right );
			if(ret == 0) {
				ret = CompareByRankAcs( left, right );
			}
			if(ret == 0) {
				ret = CompareByUserKeyAsc( left, right );
			}
			return ret;
		}

		public static int CompareMultiByWeekExpAcs(User left, User right)
		{
			int ret = CompareByWeekExpAcs( left, right );
			if(ret == 0) {
				ret = CompareByRankAcs( left, right );
			}
			if(ret == 0) {
				ret = CompareByUserKeyAsc( left, right );
			}
			return ret;
		}

		public static int CompareMultiByPrevWeekExpAcs( User left, User right )
		{
			int ret = CompareByPrevWeekExpAsc( left, right );
			if( ret == 0 )
			{
				ret = CompareByRankAcs( left, right );
			}
			if( ret == 0 )
			{
				ret = CompareByUserKeyAsc( left, right );
			}
			return ret;
		}

		public static int CompareMultiByOverallAcs(User left, User right)
		{
			int ret = CompareByOverallAcs(left, right);
			if(ret == 0) {
				ret = CompareByRankAcs(left, right);
			}
			if(ret == 0) {
				ret = CompareByUserKeyAsc(left, right);
			}
			return ret;
		}
		#endregion 멀티 비교 함수
		#region 클럽 미션 정렬
		public static int CompareClubMission(IMission left, IMission right)
		{
			// Completed missions always sort last. If both are complete, they are ordered by uID.
			if( left.state == MissionState.Complete && right.state != MissionState.Complete )
				return 1;
			if( right.state == MissionState.Complete && left.state != MissionState.Complete )
				return -1;

			// Among missions that are both complete or both not complete, the lower state value
			// comes first, then the lower uID.
			if( left.state < right.state )
				return -1;

			if( left.state > right.state )
				return 1;

			if( left.uID < right.uID )
				return -1;

			if( left.uID > right.uID )
				return 1;

			return 0;
		}
		#endregion 클럽 미션 정렬
		#region 클럽 버프 정렬
		public static int CompareByBuffType(IBuff left, IBuff right)
		{
			// Ascending by buff type only; buffs of equal type keep no set order because List.Sort
			// is not stable.
			if( left.type> right.type )
				return 1;

			if( left.type< right.type )
				return -1;

			return 0;
		}
		#endregion 클럽 버프 정렬
		#region 클럽 점령전
		public static int CompareByOccupyStadium(Occupy left, Occupy right)
		{
			// Six keys in priority order: the user's stadium first, then submitted ones, then
			// those not in progress, then earlier start time, then fewer joins, then lower
			// stadiumID.
			int ret = CompareByUserStadium( left, right );
			if( ret == 0 ) {
				ret = CompareBySubmitStadium( left, right );
			}
			if(ret == 0) {
				ret = CompareByValidSubmit( left, right );
			}
			if(ret == 0) {
				ret = CompareByRemainStart( left, right );
			}
			if(ret == 0) {
				ret = CompareByJoinCount( left, right );
			}
			if(ret == 0) {
				ret = CompareByOccupyStadiumID( left, right );
			}
			return ret;
		}

		public static int CompareByUserOccupy(Occupy left, Occupy right)
		{
			if( left.isUserOccupy == right.isUserOccupy ) {
				return 0;
			}

			// true sorts before false; the other boolean comparers here follow the same pattern
			// except CompareByValidSubmit.
			return left.isUserOccupy ? -1 : 1;
		}

		public static int CompareByTodayOccupy(Occupy left, Occupy right)
		{
			if( left.isTodayOccupy == right.isTodayOccupy ) {
				return 0;
			}

			return left.isTodayOccupy ? -1 : 1;
		}

		public static int CompareByOccupyStadiumID(Occupy left, Occupy right)
		{
			if( left.stadiumID > right.stadiumID ) {
				return 1;
			} else if( left.stadiumID < right.stadiumID ) {
				return -1;
			}
			return 0;
		}

		public static int CompareByUserStadium(Occupy left, Occupy right)
		{
			if( left.isEqualsUserStadium == right.isEqualsUserStadium ) {
				return 0;
			}

			return left.isEqualsUserStadium ? -1 : 1;
		}

		public static int CompareBySubmitStadium( Occupy left, Occupy right )
		{
			if(left.isEqualsSubmit == right.isEqualsSubmit) {
				return 0;
			}
			return left.isEqualsSubmit ? -1 : 1;
		}

		public static int CompareByValidSubmit(Occupy left, Occupy right)
		{
			if( left.isIngOccupy == right.isIngOccupy ) {
				return 0;
			}

			// Inverted compared with its neighbours: an occupation still in progress sorts after
			// one that is not.
			return left.isIngOccupy ? 1 : -1;
		}

		public static int CompareByJoinCount(Occupy left, Occupy right)
		{
			if( left.joinCount > right.joinCount ) {
				return 1;
			} else if( left.joinCount < right.joinCount ) {
				return -1;
			}

			return 0;
		}

		public static int CompareByRemainStart(Occupy left, Occupy right)
		{
			// Earlier startTime sorts first.
			if( left.startTime < right.startTime ) {
				return -1;
			} else if( left.startTime > right.startTime ) {
				return 1;
			}
			return 0;
		}

		public static int CompareByOccupyParty(OccupyUser left, OccupyUser right)
		{
			if( left.slotIdx > right.slotIdx ) {
				return 1;
			} else if( left.slotIdx < right.slotIdx ) {
				return -1;
			}
			return 0;
		}

		public static int CompareByOccupyField(OccupyField left, OccupyField right)
		{
			if( left.fieldIdx > right.fieldIdx ) {
				return 1;
			} else if( left.fieldIdx < right.fieldIdx ) {
				return -1;
			}
			return 0;
		}

		public static int CompareByOccupyField(OccupyRateInfo left, OccupyRateInfo right)
		{
			if( left.fieldID > right.fieldID ) {
				return 1;
			} else if( left.fieldID < right.fieldID ) {
				return -1;
			}
			return 0;
		}

		public static int CompareByUserPointRank(OccupyUser left, OccupyUser right)
		{
			if( left.pointRank > right.pointRank ) {
				return 1;
			} else if( left.pointRank < right.pointRank ) {
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// 클럽 MVP
		/// </summary>
		public static int CompareByOccupyRate(OccupyUser left, OccupyUser right)
		{
			// Descending by the total rate point, so the highest scorer comes first.
			if( left.rateInfos.totalRate.point > right.rateInfos.totalRate.point ) {
				return -1;
			} else if( left.rateInfos.totalRate.point < right.rateInfos.totalRate.point ) {
				return 1;
			}
			return 0;
		}

		public static int CompareByOccupyUserPointRank(OccupyUser left, OccupyUser right)
		{
			if( left.pointRank > right.pointRank ) {
				return 1;
			} else if( left.pointRank < right.pointRank ) {
				return -1;
			}
			return 0;
		}
		#endregion 클럽 점령전
		/// <summary>
		/// 해당 직책자만 리스트로 가져오기
		/// </summary>
		public static List<User> FliterList(List<User> members, ClubMemberLevel type)
		{
			// A new list is always returned, empty rather than null when the input is null or
			// empty.
			List<User> filters = new List<User>();
			if(members != null && 0 < members.Count) {
				switch (type) {
					// None acts as "all levels" and copies every member; any level outside the
					// five cases yields an empty list.
					case ClubMemberLevel.None:
						foreach(var mem in members) {
							filters.Add( mem );
						}
						break;
					case ClubMemberLevel.Manager:
					case ClubMemberLevel.HeadCoach:
					case ClubMemberLevel.Coach:
					case ClubMemberLevel.Athlete:
						foreach(var mem in members) {
							if(mem.authLevel == type) {
								filters.Add( mem );
							}
						}
						break;
				}
			}

			return filters;
		}
		#region 버프
		/// <summary>
		/// 강화 개당 비용
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public static int Calcurate_EnchantCost(PlayerBase target)
		{
			// The base cash cost comes from the enchant protect table, keyed by the card kind and
			// price of the target.
			int cost = ManageEnchantProtectTBL.GetCashCost( target.cardKind, target.price );

			// 강화비용 할인 버프
			if( IsUseBuff( ClubBuffType.Enchant_Satfy ) ) {
				int discount = CalcBuff_Discount( cost, ClubBuffType.Enchant_Satfy );
				cost -= discount;
				// The cost never drops below 1; e.g. a base of 3 with a discount of 5 gives 1.
				if(cost < 1) {
					cost = 1;
				}
			}

			return cost;
		}

		/// <summary>
		/// 할인에 대한 이펙트 적용값
		/// </summary>
		/// <returns></returns>
		public static int CalcBuff_Discount(int originVal, ClubBuffType type)
		{
			// Club buffs only apply while the player is in a club; otherwise the discount is 0.
			if( !Singleton<ClubManager>.Inst.isJoin) {
				return 0;
			}

			ClubBuffData buffData = GetBuffSlotByType( type );
			if( buffData == null ) {
				return 0;
			}

			//디폴트가 할인이지만 그 이외의 것에 대해서는 일단 무조건 배율
			if(buffData.buffEffType != 1) {
				return buffData.buffValue;
			}

			//버프 타입에서는 할인 계산
			double mag = (double)originVal * (double)buffData.buffValue * 0.01d;
			
			//강화할인때만 기존의 작은값은 1로 셋팅
			if(type == ClubBuffType.Enchant_Satfy && 0 < mag && mag < 1) {
				return 1;
			}

			return (int)mag;
		}

		/// <summary>
		/// 시간 감소 적용값
		/// </summary>
		/// <param name="originVal"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static int CalcBuff_CutTime(int originVal, ClubBuffType type)
		{
			float mags = 0;
			if( !Singleton<ClubManager>.Inst.isJoin) {
				return (int)mags;
			}

			return (int)mags;
		}

		/// <summary>
		/// 버프의 활성화 여부
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static bool IsUseBuff(ClubBuffType type)
		{
			// Activation state lives in the ClubManager singleton's buff list.
			return Singleton<ClubManager>.Inst.buffs.IsUseBuff( type );
		}

		/// <summary>
		/// 클럽 버프 효과 텍스트 반환 +5% -15%, +10, 
		/// </summary>
		public static string GetStringBuffEff(ClubBuffData data)
		{
			string str = string.Empty;
			if(data != null) {
				// Effect type 1 prints as a percent with no sign (e.g. "15%"); any other type
				// prints with a plus sign (e.g. "+15").
				if(data.buffEffType == 1) {
					str = string.Format( "{0}%", data.buffValue );
				} else {
					str = string.Format( "+{0}", data.buffValue );
				}
			}
			return str;
		}

		/// <summary>
		/// 버프 슬롯 얻기
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static ClubBuffData GetBuffSlotByType(ClubBuffType type)
		{
			return Singleton<ClubManager>.Inst.buffs.GetBuffSlotByType( type );
		}
		#endregion 버프
		#region Occupy

		/// <summary>
		/// 경기 속도 타입
		/// </summary>
		public static Match.PlayType playType
		{
			get
			{
				// Stored under a per-device PlayerPrefs key; with no saved value the raw int 2 is
				// cast to PlayType.
				return (Match.PlayType)UnityEngine.PlayerPrefs.GetInt( "ClubOccupyPlayType", 2 );
			}

			set
			{
				UnityEngine.PlayerPrefs.SetInt( "ClubOccupyPlayType", (int)value );
			}
		}

		/// <summary>
		/// 원정 빠른 경기 유무
		/// </summary>
		public static bool playQuick
		{
			get
			{
				// Stored as 1 or 0; any positive saved value reads as true.
				return ( 0 < UnityEngine.PlayerPrefs.GetInt( "ClubOccupyPlayQuick", 0 ) ) ? true : false;
			}

			set
			{
				UnityEngine.PlayerPrefs.SetInt( "ClubOccupyPlayQuick", value ? 1 : 0 );
			}
		}

		/// <summary>
		/// 경기 수
		/// </summary>
		public static int playCount
		{
			get
			{
				return UnityEngine.PlayerPrefs.GetInt( "ClubOccupyPlayCount", 0 );
			}

			set
			{
				UnityEngine.PlayerPrefs.SetInt( "ClubOccupyPlayCount", value );
			}
		}

		/// <summary>
		/// 로스터 최근 등록 정보
		/// </summary>
		public static int playRoster
		{
			get
			{
				// The getter reads through Roster.Utility.GetRosterRegister with this key, while
				// the setter writes the key to PlayerPrefs directly.
				return Roster.Utility.GetRosterRegister( "ClubOccupyPlayRoster" );
			}

			set
			{
				UnityEngine.PlayerPrefs.SetInt( "ClubOccupyPlayRoster", value );
			}
		}

		/// <summary>
		/// 플레이 타입(스피드)
		/// </summary>
		public static Match.PlayStyle playStyle
		{
			get
			{
				return (Match.PlayStyle)UnityEngine.PlayerPrefs.GetInt( "ClubOccupyPlayStyle", 0 );
			}

			set
			{
				UnityEngine.PlayerPrefs.SetInt( "ClubOccupyPlayStyle", (int)value );
			}
		}

		/// <summary>
		/// 넘긴 이닝(쥐어짜기용)
		/// </summary>
		public static int passInning
		{
			get
			{
				return UnityEngine.PlayerPrefs.GetInt( "ClubOccupyPassInning", 0 );
			}

			set
			{
				UnityEngine.PlayerPrefs.SetInt( "ClubOccupyPassInning", value );
			}
		}

		/// <summary>
		/// 참가 최소 인원
		/// </summary>
		public static int fieldMinCount
		{
			get
			{
				// Team size limits come from the occupation define table, and are read on each
				// access rather than cached.
				return ClubOccupyDefineTBL.GetData( ClubOccupyDefine.TeamMemberMin );
			}
		}

		/// <summary>
		/// 참가 최대 인원
		/// </summary>
		public static int fieldMaxCount
		{
			get
			{
				return ClubOccupyDefineTBL.GetData( ClubOccupyDefine.TeamMemberMax );
			}
		}

		/// <summary>
		/// 경기 타입에 따른 플레이 모듈
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static Match.PlayModuleType GetModuleType(Match.PlayType type)
		{
			// Play maps to the interactive module and Simul to the AI module; every other PlayType
			// falls back to the view module.
			switch(type) {
				case Match.PlayType.Play:
					return Match.PlayModuleType.ClubOccupy;
				case Match.PlayType.Simul:
					return Match.PlayModuleType.ClubOccupyAI;
				default:
					return Match.PlayModuleType.ClubOccupyView;
			}
		}

		/// <summary>
		/// 유효한 필드인덱스 (0 < idx < 6)
		/// </summary>
		/// <param name="fieldID"></param>
		/// <returns></returns>
		public static bool IsValidByFieldID(int fieldID)
		{
			// Only 1 through 5 are accepted; 0 and 6 are both rejected.
			if( 0 < fieldID && fieldID < 6) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// 클럽 점령전 구장이름
		/// </summary>
		public static string GetStadiumName(int stadiumID)
		{
			if( stadiumID <= 0 ) {
				return string.Empty;
			}

			ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData( stadiumID );
			if(data != null) {
				return Manage.Utility.GetString( data.stadiumNameID );
			}
			// An ID with no table row is logged as an error, and an empty name is returned instead
			// of null.
			UnityEngine.Debug.LogErrorFormat( "ClubOccupyInfoData is Not Found !! (uID : {0} )", stadiumID );
			return string.Empty;
		}

		/// <summary>
		/// 클럽 점령전 구장 텍스쳐(uID = Occupy 필드 아이디)
		/// </summary>
		public static Texture2D GetStadiumTexture(int uID)
		{
			if(uID <= 0) {
				return null;
			}

			// This overload looks up the info table by its own row ID;
			// GetStadiumTextureFromStadiumID below searches by the stadiumID column instead.
			ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData( uID );
			if(data != null) {
				return GetStadiumTexture( data.stadiumResc );
			}
			return null;
		}

		public static Texture2D GetStadiumTexture(string rescName)
		{
			return AssetLoader.LoadAsset<Texture2D>( string.Format( "Texture/Club/Stadium/{0}", rescName ) );
		}

		public static Texture2D GetStadiumTextureFromStadiumID(int stadiumID)
		{
			if( stadiumID <= 0 )
			{
				return null;
			}

			ClubOccupyInfoData data = ClubOccupyInfoTBL.GetDataFromStadiumID( stadiumID );
			if( data != null )
			{
				return GetStadiumTexture( data.stadiumResc );
			}
			return null;
		}

		/// <summary>
		/// 연속승(1칸 아이콘)
		/// </summary>
		public static Texture2D GetSuccessiveOneEmblemTexture(int uID)
		{
			ClubOccupyEmblemRewardData data = ClubOccupyEmblemRewardTBL.GetData( uID );
			if(data != null) {
				// The reward's emblem ID is cast to byte, keeping only its low 8 bits, and an ID
				// of 0 gives null from GetEmblemIcon.
				return GetEmblemIcon( (byte)data.successivOne_EmblemID );
			}
			return null;
		}

		/// <summary>
		/// 구장명
		/// </summary>
		public static string GetFieldName(int stadiumID, int fieldIdx)
		{
			ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData( stadiumID );
			if(data != null) {
				// An index at or past the end of the field-name array gives an empty string.
				if( data.fieldNameID.Length <= fieldIdx ) {
					return string.Empty;
				}
				return Manage.Utility.GetString( data.fieldNameID[fieldIdx] );
			}
			return string.Empty;
		}

		/// <summary>
		/// 구장 ID를 얻는다(uID = Occupy 고유 인덱스)
		/// </summary>
		public static int GetStadiumIDFromOccupyID(int uID)
		{
			ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData( uID );
			if(data != null) {
				return data.stadiumID;
			}

			return 0;
		}

		/// <summary>
		/// 필드 정보 갱신
		/// </summary>
		public static void AddField(List<OccupyField> fields, OccupyField field)
		{
			if(fields == null || field == null) {
				return;
			}

			// Null slots are skipped and left in the list; only the first entry with the same
			// fieldIdx is removed, and break ends the loop right after the removal.
			for(int i=0; i<fields.Count; ++i) {
				if(fields[i] == null) {
					continue;
				}
				if(fields[i].fieldIdx == field.fieldIdx) {
					fields.Remove( fields[i] );
					break;
				}
			}
			// The new field is always appended, so a replaced field moves to the end of the list.
			fields.Add( field );
		}

		/// <summary>
		/// 소유중인가(해당 구장 달성?)
		/// </summary>
		/// <param name="occupyStadiumID"></param>
		/// <param name="stadiumID"></param>
		/// <returns></returns>
		public static bool IsOwner(int occupyStadiumID, int stadiumID)
		{
			// occupyStadiumID is a table row ID that resolves to a stadiumID, and only that
			// resolved value is compared.
			ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData( occupyStadiumID );
			if(data != null && data.stadiumID == stadiumID) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// 홈팁 부스트
		/// </summary>
		/// <param name="teamInfo"></param>
		/// <returns></returns>
		public static bool ApplyOccupyBuff(Match.TeamInfo teamInfo)
		{
			ClubOccupyBuffRewardData buff = ClubOccupyBuffRewardTBL.GetData( teamInfo.occupyStadiumID );
			if(buff == null) {				
				return false;
			}

			foreach(PlayerBase player in teamInfo.players) {
				if(player != null) {
					// Resetting before applying makes repeated calls replace the home boost
					// instead of stacking it.
					player.occupyStatus.Reset();
					buff.addStat.Apply( player.occupyStatus );
				}
			}
			return true;
		}

		/// <summary>
		/// 점령전 버프 적용(홈팁 해당)
		/// </summary>
		/// <param name="matchMgr"></param>
		/// <param name="lstBuffs"></param>
		public static bool ApplyGameBuff(Match.DataManager matchMgr, List<int> lstBuffs)
		{
			// Nothing to apply counts as success.
			if(lstBuffs == null || lstBuffs.Count <= 0) {
				return true;
			}

			Match.TeamInfo userTeam = null;
			Match.TeamInfo opponent = null;
			// Away is checked first and home second, so home wins if both are flagged; if neither
			// is flagged the method returns false.
			if(matchMgr.teamMgr.awayTeam.isUserTeam) {
				userTeam = matchMgr.teamMgr.awayTeam;
				opponent = matchMgr.teamMgr.homeTeam;
			} 
			if(matchMgr.teamMgr.homeTeam.isUserTeam) {
				userTeam = matchMgr.teamMgr.homeTeam;
				opponent = matchMgr.teamMgr.awayTeam;
			} 
			
			if(userTeam == null) {
				return false;
			}

			for(int i=0; i<lstBuffs.Count; ++i) {

				// Buff IDs with no table row are skipped; each remaining entry adds again, so
				// duplicate IDs stack.
				ClubOccupyBuffData buff = ClubOccupyBuffTBL.GetData( lstBuffs[i] );
				if(buff == null) {
					continue;
				}

				switch( buff.type ) {
					case ClubOccupyBuffType.Batter_All_Stat:
						foreach(PlayerBase player in userTeam.players) {
							if(player == null) continue;
							// Adds the value to every PlayerAddStat from B_LContact up to and
							// including value 13 for each user-team player.
							for(PlayerAddStat s = PlayerAddStat.B_LContact; s <= (PlayerAddStat)13; s += 1 ) {
								player.buffStatus.Add( s, buff.buffEffValue );
							}
						}
						break;
					case ClubOccupyBuffType.Pitcher_All_Stat:
						foreach(PlayerBase player in userTeam.players) {
							if(player == null) continue;
							// Same pattern for pitchers: every stat from P_Stamina up to and
							// including value 6.
							for(PlayerAddStat s = PlayerAddStat.P_Stamina; s <= (PlayerAddStat)6; s += 1 ) {
								player.buffStatus.Add( s, buff.buffEffValue );
							}
						}
						break;
					case ClubOccupyBuffType.All_Condition:
						foreach(PlayerBase player in opponent.players) {
							if(player == null) continue;
							// This buff hits the opponent: condition drops by the buff value, a
							// negative result is set to Worst, and SetConditionStatus then
							// recomputes the derived condition state.
							player.condition -= buff.buffEffValue;
							if(player.condition < 0) {
								player.condition = ConditionState.Worst;
							}
							player.SetConditionStatus();
						}
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// 경기 기록 그룹 생성
		/// </summary>
		public static bool BuildRealPlayerRecords(Match.DataManager matchMgr, FieldType fieldType)
		{
			Match.TeamInfo teamInfo = matchMgr.teamMgr.GetTeam( fieldType );
			if( teamInfo == null ) {
				return false;
			}

			Match.GameLoader gameLoader = matchMgr.gameLoader;
			if( gameLoader == null ) {
				// A missing loader is created with the match's play type and quick flag, then
				// registered on the manager so later readers see the same instance.
				gameLoader = new Match.GameLoader();
				gameLoader.playType = matchMgr.playType;
				gameLoader.playQuick = matchMgr.playQuick;
				matchMgr.ApplyGameLoader( gameLoader );
			}

			if(gameLoader == null) {
				return false;
			}


			List<IRecord> records = new List<IRecord>(36);
			foreach( PlayerBase player in teamInfo.players )
			{
				if( player != null )
				{
					records.Add( new RealRecord( player ) );
				}
			}

			// The target slot follows the team's own fieldType; any value other than Home or Away
			// stores nothing but still returns true.
			switch (teamInfo.fieldType) {
				case FieldType.Home:
					gameLoader.homeTeamInfo.seasonRecords = records;
					break;
				case FieldType.Away:
					gameLoader.awayTeamInfo.seasonRecords = records;
					break;
			}

			return true;
		}

		/// <summary>
		/// 만료시간
		/// </summary>
		/// <param name="timer"></param>
		/// <returns></returns>
		public static string ToExpireTimerString(OccupyTimer timer)
		{
			StringBuilder text = new StringBuilder();

			// Each unit appears only while the remaining time is strictly above its size; e.g.
			// 3700 seconds shows hours, minutes and seconds but no days, and exactly 60 shows only
			// seconds.
			if(86400.0d < timer.totalSeconds) {
				text.Append( Manage.Utility.GetStringFormat( 970682, timer.days ) ).Append(" ");
			}
			if(3600.0d < timer.totalSeconds) {
				text.Append( Manage.Utility.GetStringFormat( 970683, timer.hours ) ).Append(" ");
			}
			if(60.0d < timer.totalSeconds) {
				text.Append(Manage.Utility.GetStringFormat(970684, timer.minutes)).Append(" ");
			}
			// At zero or below, a seconds part with 0 is written, so the text is never left
			// without a time.
			if(0.0d < timer.totalSeconds) {
				text.Append( Manage.Utility.GetStringFormat( 970685, timer.seconds ) ).Append(" ");
			} else {
				text.Append( Manage.Utility.GetStringFormat( 970685, 0 ) ).Append( " " );
			}
			
			return 0 < text.Length ? text.ToString() : null;
		}
		#endregion Occupy

		/// <summary>
		/// Selects the comparer in MultiCompare; every value there is ascending, and reversal gives
		/// descending.
		/// </summary>
		public enum SortType
		{
			UserKey = 0,
			Rank = 1,
			AccExp = 2,
			WeekExp = 3,
			PrevWeekExp = 4,
			Overall = 5,
		}
	}
}
