/*
 * Builds and maintains the 3D equipment worn by one player model. Loaded part GameObjects are
 * tracked in per-category lists indexed by PartsType, plus a two-slot pants array. Initialize is
 * the entry point: it destroys what was loaded, rebuilds the bone map, applies the team uniform
 * (SetTeamEquip, then SetUniform and SetBackInfo), then the player's own equipment (SetEquipRole),
 * then bone scaling. Every load ends in the four-argument EquipParts, which parents the object
 * under the player and records it. The ActivePlayerRoleParts family then shows only the category
 * that fits the player's current field role, and set-item glow animations run on parts collected
 * from setList.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public class PlayerParts
{
	/// <summary>
	/// Initialize assigns this only outside tool mode. In tool mode it must be set before any part
	/// is loaded, because EquipParts and SetBackInfo fetch objects and textures through it.
	/// </summary>
	public ResourceCacheManager partsMgr {get; set;}
	public Match.Player player{get; set;}
	/// <summary>
	/// Bone name to bone object, rebuilt by LoadBiped. LoadScaleData reads it, so LoadBiped must
	/// run first. Initialize keeps that order.
	/// </summary>
	public Dictionary<string, GameObject> hashBone;
	/// <summary>
	/// Set ID mapped to the part IDs in that set. Each CheckEquipParts call replaces it through its
	/// out parameter rather than adding to it. GetSetID and RegEquipSetPartsList read it.
	/// </summary>
	private Dictionary<int, List<int>> setList = new Dictionary<int, List<int>>(); // 현재 팀이 구성한 세트 리스트
	/// <summary>
	/// Loaded parts whose UID appears in setList. It is built only while empty, so it must be
	/// cleared whenever parts are rebuilt, as Initialize and ResetParts do.
	/// </summary>
	private List<EquipPartsData> equipSetPartsList = new List<EquipPartsData>(); // setList에서 세트가 구성된 장비 리스트

	/// <summary>
	/// One list per PartsType value below total. The role show/hide loops start at index 1, so the
	/// category at index 0 is never hidden by them.
	/// </summary>
	public List<EquipPartsData>[] listParts { get; private set; }
	/// <summary>
	/// Slot 0 holds the normal pants and slot 1 the variant chosen by bPantsGuard. Pants are never
	/// added to listParts, so lookups and loops over listParts do not reach them.
	/// </summary>
	public EquipPartsData[] pantsObject { get; private set; }
	/// <summary>
	/// Zero means no goggle. EquipPartsList and ReplaceEquipItem set the equipped ID when an
	/// equipped item has the glass slot type. CheckDefaultGoggle sets the default ID from the
	/// uniform's default list.
	/// </summary>
	public int EquipGogglePartsID { get; private set; }
	public int DefaultGogglePartsID { get; private set; }
	/// <summary>
	/// The default goggle object is loaded with isDefaultGoggle set, so it is held only here and
	/// not in listParts. ToggleDisplayGoggle switches it directly, while ActiveParts and the role
	/// loops never touch it.
	/// </summary>
	public GameObject EquipGoggleObject { get; private set; }
	public GameObject DefaultGoggleObject { get; private set; }

	/// <summary>
	/// Set by SetTeamEquip. CheckSwitchParts does nothing while this is null. SetActiveHelmat takes
	/// helmet IDs from it, and AddBackInfoMaterial reads useFrontFont from it.
	/// </summary>
	public TeamUniformData uniformData;
	/// <summary>
	/// ActiveSetItemEffect returns at once while this is false. Initialize sets it true only after
	/// every loading step has succeeded, so effects requested during loading are skipped.
	/// </summary>
	public bool playSetEffect {get; set;}
	private bool bEquipFootGuard = false;	// 발보호대 착용여부
	/// <summary>
	/// When true, IsEnableSetItemEffect passes regardless of mode or game state, and set parts
	/// always loop the SetAnim clip with the highlight material applied.
	/// </summary>
	public bool alwaysActive = false;	// 연출을 무조건 활성화할지 아닌지 결정하는 변수.

	/// <summary>
	/// Field initial values are null, so both null checks always pass here. The object starts with
	/// empty lists, an empty pants array and no goggles until Initialize loads parts.
	/// </summary>
	public PlayerParts()
	{
		if(listParts == null) {
			listParts = new List<EquipPartsData>[(int)PartsType.total];
			for(int k = 0; k < (int)PartsType.total; k++) {
				listParts[k] = new List<EquipPartsData>();
			}
		}

		if(pantsObject == null) {
			pantsObject = new EquipPartsData[2];
		}

		EquipGogglePartsID = 0;
		DefaultGogglePartsID = 0;
		EquipGoggleObject = null;
		DefaultGoggleObject = null;
	}
	#region 파츠 초기화 함수
	/// <summary>
	/// 파츠 초기화
	/// </summary>
	/// <param name="nUniformID">적용될 유니폼(스코어보드에 의한 현재 선수가 속한 활성화 유니폼)</param>
	/// <returns>true is Success, false is Fail</returns>
	public bool Initialize(int nUniformID, bool bLow = false) // true is Success, false is Fail.
	{
		// Nothing is touched when player is unset, so player must be assigned before Initialize is
		// called.
		if(null == player) {
			return false;
		}

		if(player.bTool == false) {
            // Outside tool mode the shared cache manager of the running match is used.
            partsMgr = Match.Instance.gameMgr.resourceCacheMgr;
		}


		// A table value of exactly 1 turns the effect on; any other value leaves it off.
		alwaysActive = (GameCommonTBL.GetData(GameCommonData.EQUIPEFFECT_ON_OFF) == 1) ? true : false;

		bEquipFootGuard = false;

		// Old parts are destroyed immediately rather than at the end of the frame, before the bone
		// map is rebuilt and the new parts are loaded in this same call.
		if(null != listParts)
		{
			for(int k = 0; k < listParts.Length; k ++)
			{
				if(null != listParts[k])
				{
					foreach (EquipPartsData stParts in listParts[k])
					{
						UnityEngine.Object.DestroyImmediate(stParts.goParts);
					}
					listParts[k].Clear();
				}
			}
		}
		ResetPants();
		// This must be emptied because SetEquipRole rebuilds the set list only when it is empty.
		equipSetPartsList.Clear();
		//기존 파츠 삭제 및 바이패트 로직 추가
		LoadBiped();

		// This runs while the lists are still empty, so its show/hide loops have nothing to act
		// on. SetEquipRole repeats it once parts exist.
		ActivePlayerRoleParts(true);
		TeamUniformData uniformInfo = TeamUniformTBL.GetData(nUniformID);
		
		// 유니폼을 설정 할 수 없으면 파츠 초기화 실패
		if(null == uniformInfo) {
			// At this point the old parts are already destroyed, so a failed uniform lookup leaves
			// the player with no loaded parts.
			return false;
		}
        SetTeamEquip(uniformInfo);

		PlayerPartsData playerPartsInfo = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
		
		// 선수의 파츠 초기화
		if(null == playerPartsInfo) {
			return false;
		}

        // The uniform is applied before the role equipment, so that the final
        // ActivePlayerRoleParts inside SetEquipRole sees both sets of parts.
        SetEquipRole(playerPartsInfo);
		LoadScaleData(playerPartsInfo.nScaleUID);
		ActiveUpdateOffScreen(true);

		playSetEffect = true;

		return true;
	}
	#endregion
	#region 장비 착용 함수
	/// <summary>
	/// Loads the player's default attack and defense parts from partsData, replacing each slot with
	/// any item the player has equipped, then loads the remaining equipped items, builds the
	/// set-part list and resolves both goggles.
	/// </summary>
	public void SetEquipRole(PlayerPartsData partsData)
	{
		if(null == player || null == partsData) {
			return;
		}

		// Both hashes stay null in tool mode; EquipDefaultPartsList accepts a null hash and loads
		// plain defaults.
		Dictionary<PlayerEquipParts, int> playerEquipPartsHash = null;
		Dictionary<PlayerEquipParts, int> pitcherEquipPartsHash = null;
		bool bClone = false;
		if(null == player || true == player.bTool) {
			//nothing..
		} else {
            // In Season mode, bClone is true for a player whose team is not flagged isMyTeam; it
            // is passed straight to CheckEquipParts.
            if (Match.Instance.dataMgr.gameMode == GameMode.Season) {
                Match.Team team = player.isHomeTeam ? Match.Instance.gameMgr.homeTeam : Match.Instance.gameMgr.awayTeam;
                bClone = team.isMyTeam ? false : true;
            }
			// Fills the player and pitcher hashes (equipment slot type to part ID) and replaces
			// setList.
			Match.Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, bClone, out playerEquipPartsHash, out pitcherEquipPartsHash, out setList);
		}

		// A body type of 0 passes true for bUseUnderShirts, which makes EquipDefaultPartsList skip
		// entries 6 and 7 of the list.
		List<int> playerEquipDefaultList = EquipDefaultPartsList(PartsType.Atk, playerEquipPartsHash, partsData.nAtkEquip, (partsData.nBodyType == 0 ? true : false));
		List<int> pitcherEquipDefaultList = EquipDefaultPartsList(PartsType.Def, pitcherEquipPartsHash, partsData.nDefEquip, (partsData.nBodyType == 0 ? true : false));

		if(null == player || false == player.bTool)
		{
			// The default pass already loaded the items it substituted. Their IDs are in the
			// default lists, so this pass loads only the equipped items that replaced no default
			// slot.
			EquipPartsList(PartsType.Atk, playerEquipPartsHash, playerEquipDefaultList);
			EquipPartsList(PartsType.Def, pitcherEquipPartsHash, pitcherEquipDefaultList);

			if(null != player && false == player.bTool) { //인게임에 있다면 장착된 파츠에 대한 정보를 요청
				// Only setList from this second call is read afterwards, by RegEquipSetPartsList;
				// the refreshed hashes are not used again in this method.
				Match.Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, bClone, out playerEquipPartsHash, out pitcherEquipPartsHash, out setList);
			}

			//장착된 파츠 리스트에 대한 셋트 리스트를 조사
            if (equipSetPartsList.Count == 0 && setList.Count > 0) {
			    // Building only when empty keeps repeated SetEquipRole calls from adding the same
			    // parts twice.
			    RegEquipSetPartsList();
            }
		}

		if(0 < EquipGogglePartsID) {
			// The equipped goggle was recorded in listParts when it was loaded, so it is looked up
			// by ID rather than loaded again.
			EquipGoggleObject = GetEquipPartsData(EquipGogglePartsID);
		}
		if(0 < DefaultGogglePartsID) {
			// DefaultGogglePartsID is reset only in the constructor, so a default goggle found by
			// an earlier call is loaded again here.
			DefaultGoggleObject = EquipParts(PartsType.Common, DefaultGogglePartsID, false, true);
		}

		// Runs after all parts exist, so visibility, bats, helmets and goggles match the player's
		// current role.
		ActivePlayerRoleParts(true);
	}

	#endregion
	/// <summary>
	/// Walks one category's default part IDs and loads each one, first swapping in any equipped
	/// item of the same slot type. It returns the IDs that EquipPartsList must not load a second
	/// time. Example: with equiplist {A, G} and a hash holding the glass slot mapped to X, where G
	/// is a glass item, G becomes DefaultGogglePartsID and is added; ReplaceEquipItem then turns G
	/// into X, so X is added and loaded.
	/// </summary>
	public List<int> EquipDefaultPartsList(PartsType type, Dictionary<PlayerEquipParts, int> hash, int[] equiplist, bool bUseUnderShirts)
	{
		List<int> defaultList = new List<int>();

        for (int m = 0; m < equiplist.Length; ++m)
		{
            int nPartsID = equiplist[m];
			int nAdd = -1;

			if(true == bUseUnderShirts && (6 == m || 7 == m)) //소매를 사용하지 않는 상의 타입인 경우 착용해서는 안된다.
			{
				continue;
			}

			// Besides returning true for a glass item, this records the ID as
			// DefaultGogglePartsID.
			if(CheckDefaultGoggle(nPartsID))
			{
				defaultList.Add(DefaultGogglePartsID);
			}

			if(null != hash && 0 < hash.Count)
            {
				nPartsID = ReplaceEquipItem(hash, nPartsID, out nAdd);
			}

			// nAdd stays -1 unless a substitution happened, so only substituted IDs and default
			// goggles reach the returned list.
			if(nAdd != -1)
			{
				defaultList.Add(nPartsID);
			}

			// IDs of -1 make EquipParts return null without loading, so those entries are skipped.
			EquipParts(type, nPartsID, false, false);
		}

		return defaultList;
	}

	/// <summary>
	/// Loads every equipped item in hash whose ID is not in list and records any glass item as the
	/// equipped goggle. hash must not be null, because the foreach would throw; SetEquipRole calls
	/// this only after CheckEquipParts has filled it.
	/// </summary>
	public void EquipPartsList(PartsType type, Dictionary<PlayerEquipParts, int> hash, List<int> list)
	{
		foreach(KeyValuePair<PlayerEquipParts, int> kvp in hash)
		{
			if(false == list.Contains(kvp.Value))
			{	
				PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(kvp.Value);

				if(null != itemData && PlayerEquipParts.glass == itemData.eType)
				{
					EquipGogglePartsID = kvp.Value;
				}

				EquipParts(type, kvp.Value, false, false);
			}
		}
	}

	/// <summary>
	/// Looks up nPartsID's slot type and returns the equipped ID for that slot, also placing it in
	/// nAdd. Example: if nPartsID is a shoe and hash maps the shoe slot to 512, both the result and
	/// nAdd are 512. With no match, or when nPartsID is -1, nAdd is -1 and the input comes back
	/// unchanged.
	/// </summary>
	public int ReplaceEquipItem(Dictionary<PlayerEquipParts, int> hash, int nPartsID, out int nAdd)
	{
		if(-1 != nPartsID)
		{
			PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(nPartsID);
			int newID;
			if(null != itemData && hash.TryGetValue(itemData.eType, out newID))
			{
				nAdd = newID;
				if(PlayerEquipParts.glass == itemData.eType)
				{
					EquipGogglePartsID = nAdd;
				}
				return newID;
			}
		}
		nAdd = -1;
		return nPartsID;
	}

	/// <summary>
	/// Diss 이펙트 때문에 추가된 함수임. 삭제된 파츠를 다른 함수에서 복원하기 위해 Pants 파츠 복원을 위한 함수
	/// </summary>
	public void ResetParts()
	{
		//이걸 호출하는 이유는 파츠를 리셋하기 위해 로드되어 있는 파츠를 찾아준다.
		LoadBiped();

		// Unlike Initialize, nothing is loaded again afterwards; the caller must equip parts
		// itself.
		for(int k = 0; k < listParts.Length; k ++)
		{
			foreach(EquipPartsData stParts in listParts[k])
			{
				if(null != stParts.goParts)
				{
					GameObject.DestroyImmediate(stParts.goParts);
				}
			}
			listParts[k].Clear();
		}
		ResetPants();
		equipSetPartsList.Clear();

	}

	#region Uniform 파츠 삭제 함수들

	//Diss 이펙트 때문에 추가된 함수임.. 상체 파츠를 지우고 다른함수에서 다시 로드하기 위함임.
	public void ResetUniform()
	{
		// Only the first body entry in each category is removed; any later body entries stay. The
		// set-part list is not touched.
		for(int k = 0; k < listParts.Length; k ++)
		{
			int nRemoveIndex = -1;
			int nIndex = 0;
			foreach(EquipPartsData stParts in listParts[k])
			{
				if(null != stParts.goParts && stParts.eParts == PlayerEquipParts.body)
				{
					GameObject.DestroyImmediate(stParts.goParts);
					nRemoveIndex = nIndex;
					break;
				}
				nIndex++;
			}

			if(nRemoveIndex != -1)
			{
				listParts[k].RemoveAt(nRemoveIndex);
			}
		}
		ResetPants();
	}
	
	public void ResetPants()
	{
		// A slot is set to null only when it held a GameObject; an entry whose GameObject is null
		// stays in place.
		for(int k = 0; k < pantsObject.Length; k ++)
		{
			if(null != pantsObject[k]) {
				if(null != pantsObject[k].goParts)
				{
					GameObject.DestroyImmediate(pantsObject[k].goParts);
					pantsObject[k] = null;
				}
			}
		}
	}
	#endregion
	public void ToggleDisplayGoggle()
	{
		// In tool mode goggle visibility is left as loaded.
		if(true == player.bTool)
		{
			return;
		}

		int teamID = player.isHomeTeam ? Match.Instance.gameMgr.homeTeam.teamInfo.teamID : Match.Instance.gameMgr.awayTeam.teamInfo.teamID;
		// True only in Season mode for a player whose team ID differs from the user's team. In
		// that case neither goggle is shown or hidden here.
		bool bEnemy = (null != Match.Instance.gameMgr && Match.Instance.dataMgr.gameMode == GameMode.Season && teamID != Match.Instance.dataMgr.userTeamInfo.teamID);

		// 시즌 라이벌전 플레이 시 상대 선수의 고글은 착용하지 않음.
		if(true == bEnemy)
		{
			//nothing..
		}
		else
		{
			//앞선 몇개의 로직은 무조껀 꺼줌으로 없어도 무방하다고 생각함
			ActiveParts(PartsType.Common, PlayerEquipParts.glass, false);

			//이 값이 1이면(기본값)
			//이전에 착용했던 장비 고글 을 출력 및 비 출력
			//로컬 변수에 저장하게 수정
			if(PlayerPrefs.GetInt("InGame_Display_Goggle") == 1)
			{
				// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes the
				// else branch. With the setting at 1, the equipped goggle is shown and the default
				// goggle appears only when no equipped goggle exists.
				if(null != EquipGoggleObject)
				{
					EquipGoggleObject.SetActive(true);
				}
				if(null != DefaultGoggleObject)
				{
					DefaultGoggleObject.SetActive(null == EquipGoggleObject);
				}
			}
			//0이면 기본으로 셋팅된 고글을 착용함
			else
			{
				// Setting not 1: the equipped goggle is hidden and the default goggle is shown.
				if(null != EquipGoggleObject)
				{
					EquipGoggleObject.SetActive(false);
				}
				if(null != DefaultGoggleObject)
				{
					DefaultGoggleObject.SetActive(true);
				}
			}
			
		}
	}

	public bool CheckDefaultGoggle(int partsID)
	{
		// Zero and negative IDs are rejected without a table lookup.
		if(0 >= partsID) {
			return false;
		}
		PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(partsID);

		if(null != itemData && PlayerEquipParts.glass == itemData.eType)
        {
			DefaultGogglePartsID = partsID;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks a category from the item's slot type and loads it through the two-argument overload.
	/// Head and hand items go to the attack, catcher or defense list depending on the current role.
	/// Unknown IDs and unlisted slot types return null without loading.
	/// </summary>
	public GameObject EquipParts(int nPartsID)
	{
        PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(nPartsID);
		if(null == itemData)
		{
			return null;
		}

		switch(itemData.eType)
		{
            case PlayerEquipParts.head:
            case PlayerEquipParts.handL:
            case PlayerEquipParts.handR:
                    switch (player.playerRole) {
                    case E_PLAYER_POSITION.ePP_BATTER:
					case E_PLAYER_POSITION.ePP_RUNNER_1B:
					case E_PLAYER_POSITION.ePP_RUNNER_2B:
					case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        return EquipParts(PartsType.Atk, nPartsID);
                    case E_PLAYER_POSITION.ePP_C:
                        return EquipParts(PartsType.Catcher, nPartsID);
                    default:
                        return EquipParts(PartsType.Def, nPartsID);
                    }
			case PlayerEquipParts.face:
			case PlayerEquipParts.glass:
			case PlayerEquipParts.body:
			case PlayerEquipParts.spike:
			case PlayerEquipParts.armL:
			case PlayerEquipParts.armR:
			case PlayerEquipParts.beard:
			case PlayerEquipParts.hair:
			case PlayerEquipParts.neckless:
				return EquipParts(PartsType.Common, nPartsID);
			case PlayerEquipParts.pants:
				// PartsType.total is out of range for listParts, but the four-argument overload
				// stores pants in pantsObject and never indexes listParts for them.
				return EquipParts(PartsType.total, nPartsID);
			case PlayerEquipParts.batL:
			case PlayerEquipParts.batR:
			case PlayerEquipParts.armBandL:
			case PlayerEquipParts.armBandR:
			case PlayerEquipParts.elbowGuardL:
			case PlayerEquipParts.elbowGuardR:
			case PlayerEquipParts.footGuardL:
			case PlayerEquipParts.footGuardR:
				return EquipParts(PartsType.Atk, nPartsID);
            case PlayerEquipParts.C_body:
            case PlayerEquipParts.C_footGuard:
                    return EquipParts(PartsType.Catcher, nPartsID);
			default:
				return null;
		}
	}

    /// <summary>
    /// Goes through player.parts rather than this instance. A pants item whose mesh name contains
    /// "_L" or "_R" is loaded with bPantsGuard set, which puts it in pants slot 1; every other item
    /// uses slot 0.
    /// </summary>
    public GameObject EquipParts(PartsType eType, int nPartsID)
	{
       
        PartsItemData stPartsItemData = PlayerDefinePartsItemTBL.GetData(nPartsID);

        if(null != stPartsItemData)
        {
            if(stPartsItemData.szMesh.Contains("_L") || stPartsItemData.szMesh.Contains("_R"))
			{
				return player.parts.EquipParts(eType, nPartsID, stPartsItemData.eType == PlayerEquipParts.pants ? true : false);
			}
        }
		return player.parts.EquipParts(eType, nPartsID, false);
    }

	/// <summary>
	/// 실습 전용 파츠 착용 함수
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="nPartsUID"></param>
	/// <param name="bPantsGuard"></param>
	/// <returns></returns>
	public GameObject EquipParts(PartsType eType, int nPartsUID, bool bPantsGuard,  bool isDefaultGoggle = false)
	{
		// PartsID에 해당하는 파츠를 로드해 착용 해 준 뒤 EquipPartsData 정보를 만들어 해당 형식의 파츠 리스트에 추가한다.

		if(-1 == nPartsUID)
		{
			return null;
		}

		// A part in no set gets set ID 0 from GetSetID. The flag is true only when the player has
		// set equipment and the set-effect table has an entry for that set and part. The flag is
		// passed on to GetPartsObject.
		bool bLoadCachePartsData = (null != player.setEquipIDs) && (null != EquipSetEffectTBL.GetData_ItemUID(GetSetID(nPartsUID), nPartsUID)) ? true : false;

        PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(nPartsUID);
        
        if(null != itemData)
        {
                GameObject goWeared = partsMgr.GetPartsObject(player.playerObject, itemData, bLoadCachePartsData);
                        
                if(null != goWeared)
                {
                    EquipPartsData stParts = new EquipPartsData();
                    stParts.nPartsUID = nPartsUID;
                    stParts.eParts = itemData.eType;
                    stParts.goParts = goWeared;
                    // Every loaded part is parented under the player object, whatever its
                    // category.
                    stParts.goParts.transform.parent = player.playerObject.transform;

					// Bats get a corrective local scale right after parenting; other slot types
					// are left untouched.
					CheckUseOriginalScaleParts(itemData.eType, stParts.goParts.transform.parent, goWeared);

					if(isDefaultGoggle == true) {
						// The default goggle is returned before registration, so it appears in no
						// list or pants slot.
						return goWeared;
					}

                    switch(itemData.eType)
                    {
                        case PlayerEquipParts.head:
						case PlayerEquipParts.handL:
						case PlayerEquipParts.handR:
						case PlayerEquipParts.underShirtHalf:
							// Head, hand and half-undershirt parts go into the category passed by
							// the caller. The other groups below ignore eType and use a fixed
							// category. When AddParts rejects a duplicate UID, the new copy is
							// destroyed.
							if (false == AddParts(eType, stParts))
							{
								UnityEngine.Object.Destroy(goWeared);
							}
                            break;
                        case PlayerEquipParts.face:
                        case PlayerEquipParts.glass:
                        case PlayerEquipParts.body:
                        case PlayerEquipParts.spike:
                        case PlayerEquipParts.armL:
                        case PlayerEquipParts.armR:
                        case PlayerEquipParts.beard:
                        case PlayerEquipParts.hair:
                        case PlayerEquipParts.neckless:
                            if (false == AddParts(PartsType.Common, stParts))
                            {
                                UnityEngine.Object.Destroy(goWeared);
                            }
                            break;
                        case PlayerEquipParts.pants:
							// The pants slot is written directly, with no duplicate check.
							int k = bPantsGuard == false ? 0 : 1;
							pantsObject[k] = stParts;
                            break;
						case PlayerEquipParts.batL:
						case PlayerEquipParts.batR:
						case PlayerEquipParts.armBandL:
						case PlayerEquipParts.armBandR:
						case PlayerEquipParts.elbowGuardL:
						case PlayerEquipParts.elbowGuardR:
						case PlayerEquipParts.footGuardL:
						case PlayerEquipParts.footGuardR:
                            if (false == AddParts(PartsType.Atk, stParts))
                            {
                                UnityEngine.Object.Destroy(goWeared);
                            }
							break;
						case PlayerEquipParts.C_body:
						case PlayerEquipParts.C_footGuard:
							if (false == AddParts(PartsType.Catcher, stParts))
							{
								UnityEngine.Object.Destroy(goWeared);
							}
							break;
                    }
					// Slot types not named in the switch are parented and returned without being
					// recorded, so list-based show/hide and lookups do not see them.
					return stParts.goParts;
                } 
            }
		return null;
	}
	/// <summary>
	/// eType별로 장비한 파츠 리스트에 stData를 추가한다.
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="stData"></param>
	/// <returns></returns>
	public bool AddParts(PartsType eType, EquipPartsData stData)
	{
		foreach(EquipPartsData equipData in listParts[(int)eType])
		{
            EquipPartsData stPartsData;
			if(player.bTool && GetEquipPartsData(eType, stData.eParts, out stPartsData)) //실습인 경우 덮어쓰기가 가능하도록 하려면 수정 필요한 부분임. 근데 여기 제대로 된게 맞나??
			{
				DeleteParts(eType, stData.eParts);
				listParts[(int)eType].Add(stData);
				return true;
			}
			if(equipData.nPartsUID == stData.nPartsUID)
			{
			    return false;
			}
		}
		listParts[(int)eType].Add(stData);
		return true;
	}

	/// <summary>
	/// stParts가 같은 장비 정보를 가지고 있는지 확인하여 장비한 파츠 리스트에 정보를 삭제 한다
	/// </summary>
	/// <param name="stParts"></param>
	/// <returns></returns>
    public bool DeleteParts(PartsType eType, PlayerEquipParts eParts)
	{
		int nRemoveIndex = -1;

        EquipPartsData stPartsData;
        if(GetEquipPartsData(eType, eParts, out stPartsData))
        {
            for(int k = 0;k < listParts[(int)eType].Count; k ++)
            {
                if(listParts[(int)eType][k].nPartsUID == stPartsData.nPartsUID)
                {
                    UnityEngine.Object.Destroy(listParts[(int)eType][k].goParts);
                    
                    nRemoveIndex = k;
                    break;
                }
            }
        }

        if(nRemoveIndex != -1)
        {
            listParts[(int)eType].RemoveAt(nRemoveIndex);
        }

        return true;
	}

	/// <summary>
	/// stParts가 같은 장비 정보를 가지고 있는지 확인하여 장비한 파츠 리스트에 정보를 삭제 한다
	/// </summary>
	/// <param name="stParts"></param>
	/// <returns></returns>
	public void DeleteParts(int nPartsUID)
	{
		// Searches every category but not the pants slots.
		for(int k = 0; k < listParts.Length; k++) {
			for(int i = 0 ; i < listParts[k].Count ; i++) {
				if(listParts[k][i].nPartsUID == nPartsUID) {
					// The matching entry is destroyed and removed at index i, and the index steps
					// back so the next entry is not skipped.
					UnityEngine.Object.Destroy(listParts[k][i].goParts);
					listParts[k].RemoveAt(i);
					i--;
				}
			}
		}
	}

	/// <summary>
	/// 바지 착용
	/// </summary>
	/// <param name="bFat"></param>
	/// <param name="uniform"></param>
	/// <param name="playerparts"></param>
	public void EquipPants(bool bFat, TeamUniformData uniform, PlayerPartsData playerparts)
	{
		bEquipFootGuard = false;

		if ( playerparts.nPantsType == 0 )		//	use normal pants
		{
			EquipParts(PartsType.total, ( bFat == false ? uniform.nPants : uniform.nPantsFat ), false, false);
		}
		else
		{
			EquipParts(PartsType.total, ( bFat == false ? uniform.nPantsShort : uniform.nPantsShortFat ), false, false);
		}
	}

	/// <summary>
	/// 장비 파츠 리스트에서 eType에 해당하는 파츠 정보를 찾아 data에 반환해준다.
	/// 장비, 활성화에 분류에 쓰이는 이번 수정본에선 구분할때 서로 상이한 enum을 사용했기에 인자로 따로 받았다. 
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="data"></param>
	/// <returns></returns>
    public bool GetEquipPartsData(PartsType eParts, PlayerEquipParts eType, out EquipPartsData data)
	{
        foreach(EquipPartsData stData in listParts[(int)eParts])
        {
            if(stData.eParts == eType)
            {
                data = stData;
                return true;
            }
        }
        data = null;
        return false;
	}

    /// <summary>
    /// Returns the GameObject of the first part with that UID, searching categories in index order;
    /// pants slots are not searched.
    /// </summary>
    public GameObject GetEquipPartsData(int partsID)
    {
		for(int k = 0; k < listParts.Length; k ++)
		{
			foreach (EquipPartsData stParts in listParts[k])
			{
				if(stParts.nPartsUID == partsID)
				{
                    return stParts.goParts;
				}
			}
		}
        return null;
    }

	/// <summary>
	/// 입력된 인자에 따라서 화면 밖에 출력되서 반지럽더라도 모션의 상태를 갱신해주는 기능
	/// </summary>
	/// <param name="bActive"></param>
	public void ActiveUpdateOffScreen(bool bActive)
	{
		for(int k = 0; k < listParts.Length; k ++)
		{
			foreach (EquipPartsData stParts in listParts[k])
			{
				if(null != stParts.goParts)
				{
					SkinnedMeshRenderer smr = stParts.goParts.GetComponent<SkinnedMeshRenderer>();
					if(null != smr)
					{
						smr.updateWhenOffscreen = bActive;
					}

				}
			}
		}

		for(int k = 0; k < pantsObject.Length; k ++)
		{
			if(null != pantsObject[k] && null != pantsObject[k].goParts)
			{
				SkinnedMeshRenderer smr = pantsObject[k].goParts.GetComponent<SkinnedMeshRenderer>();
				if(null != smr)
				{
					smr.updateWhenOffscreen = bActive;
				}
			}
		}
	}
	#region 파츠 활,비활성화 함수
	/// <summary>
	/// 선수 역활에 맞는 파츠를 활성화 시킨다.
	/// 수비를 위한 장갑, 타격을 위한 배트등.
	/// </summary>
	public void ActivePlayerRoleParts(bool bInit = true)
	{
		if(null == player) {
			return;
		}
		
		for(int k = 1; k < listParts.Length; k ++)
		{
			for(int i = 0 ; i < listParts[k].Count ; i ++)
			{
				if(null != listParts[k] && null != listParts[k][i] && null != listParts[k][i].goParts)
				{
					listParts[k][i].goParts.SetActive(false);
				}
			}
		}

		// 바지가 갑옷을 껴입지 않은 경우로 옵션 변경
		ActivePants(false);

		switch(player.playerRole)
		{
			case E_PLAYER_POSITION.ePP_BATTER:
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				for(int i = 0 ; i < listParts[(int)PartsType.Atk].Count ; i ++)
				{
					listParts[(int)PartsType.Atk][i].goParts.SetActive(true);
				}

				bool bBatter = player.playerRole == E_PLAYER_POSITION.ePP_BATTER;

				if(true == bBatter)
				{
					// A batter shows only one bat: batL when not left-handed, batR when
					// left-handed. Runners hide both bats below.
					ActiveParts(PartsType.Atk, PlayerEquipParts.batL, !player.isLeftHand);
					ActiveParts(PartsType.Atk, PlayerEquipParts.batR, player.isLeftHand);
				}
				else
				{
					ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
					ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
				}

                // For the LTBH and RTBH hand values while a pitcher exists, the side is the
                // opposite of the defending pitcher's throwing hand. Every other case takes it
                // from Utility.IsLeftHand on the batter hand.
                bool bLeft = false;
				if(null != Match.Instance.gameMgr) {
					if(null != Match.Instance.gameMgr.playerMgr.pitcher) {
                        if(PlayerHand.LTBH == player.playerBase.batterHand || PlayerHand.RTBH == player.playerBase.batterHand) {
							bLeft = Match.Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true) ? false : true;
                        } else {
                            bLeft = (Utility.IsLeftHand(false, player.playerBase.batterHand)) ? true : false;
                        }
                    } else { //당연히 플레이어는 보호구가 장착된 채로 Open된다
                        bLeft = (Utility.IsLeftHand(false, player.playerBase.batterHand)) ? true : false;
                    }
                } else {
                    bLeft = (Utility.IsLeftHand(false, player.playerBase.batterHand)) ? true : false;
                }

				// Each guard pair shows one side for a batter: the L part when bLeft is false, the
				// R part when true. Runners hide all six.
				ActiveParts(PartsType.Atk, PlayerEquipParts.armBandL, bBatter ? !bLeft : false);
				ActiveParts(PartsType.Atk, PlayerEquipParts.armBandR, bBatter ? bLeft : false);
				ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardL, bBatter ? !bLeft : false);
				ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardR, bBatter ? bLeft : false);
				ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardL, bBatter ? !bLeft : false);
				ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardR, bBatter ? bLeft : false);

				// Equips and shows the helmet for the batting side, through SetActiveHelmat.
				CheckSwitchParts();

				break;
			case E_PLAYER_POSITION.ePP_C:
				for(int i = 0 ; i < listParts[(int)PartsType.Catcher].Count ; i ++)
				{
					listParts[(int)PartsType.Catcher][i].goParts.SetActive(true);
				}

                bool bBatterIsLeft = Utility.IsLeftHand(true, player.playerBase.batterHand);
                // When no right-hand catcher part exists, a glove is loaded with an ID made from a
                // fixed base plus human % 10. Example: human 23 adds 3.
                if(bBatterIsLeft == true) {
                    EquipPartsData data;
                    if(false == GetEquipPartsData(PartsType.Catcher, PlayerEquipParts.handR, out data))//왼손타자인 경우
                    {
                        //스텐다드 글러브 장착
                        EquipParts(PartsType.Catcher,30700000 + player.playerBase.playerData.human % 10);
                    }
                    ActiveParts(PartsType.Catcher, PlayerEquipParts.handR, true);
                }

				//일반 장갑을 비활성화
				ActiveParts(PartsType.Def, PlayerEquipParts.handL, false);
				// The defense category was hidden above; this shows only its right-hand part
				// alongside the catcher gear.
				ActiveParts(PartsType.Def, PlayerEquipParts.handR, true);

				break;
			case E_PLAYER_POSITION.ePP_P:
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_SS:
			case E_PLAYER_POSITION.ePP_LF:
			case E_PLAYER_POSITION.ePP_CF:
			case E_PLAYER_POSITION.ePP_RF:
				for(int i = 0 ; i < listParts[(int)PartsType.Def].Count ; i ++)
				{
					listParts[(int)PartsType.Def][i].goParts.SetActive(true);
				}
				break;
			// These roles show no category beyond index 0.
			case E_PLAYER_POSITION.ePP_JUDGE_H:
			case E_PLAYER_POSITION.ePP_JUDGE_1B:
			case E_PLAYER_POSITION.ePP_JUDGE_2B:
			case E_PLAYER_POSITION.ePP_JUDGE_3B:
				break;
			case E_PLAYER_POSITION.ePP_COACH_1B:
			case E_PLAYER_POSITION.ePP_COACH_3B:
				break;
			default:
				break;
		}

		ToggleDisplayGoggle();
		//세트 아이템 효과 설정 ( 등판이나 타석정보 패널에서 강제로 파츠가 재할당 되므로 상황에 따라서 세트 아이템 정보는 반드시 보여주어야 하는 부분임 )
		if(null != player.setEquipIDs) {
			// -1 applies the effect to every set part; bshow is true only for the pitcher and
			// batter roles.
			ActiveSetItemEffect(-1, (player.playerRole == E_PLAYER_POSITION.ePP_P || E_PLAYER_POSITION.ePP_BATTER == player.playerRole) ? true : false);
		}
	}


	/// <summary>
	/// Shows only the parts of category eType (from index 1 up), hides the rest, and requests the
	/// set effect for each shown part.
	/// </summary>
	public void ActivePartsRole(PartsType eType)
	{
		for(int k = 1; k < listParts.Length; k ++)
		{
			if(null != listParts[k])
			{
				foreach (EquipPartsData stParts in listParts[k])
				{
					if(null != stParts.goParts)
					{
						stParts.goParts.SetActive(k == (int)eType);
						// 세트 이펙트는 활성화 된 파츠에서만 처리되어야 한다.
						if(k == (int)eType) {
							ActiveSetItemEffect(stParts.nPartsUID, true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// eType에 해당하는 파츠를 bActive 값에 따라 활성, 비활성화
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="bActive"></param>
	public void ActiveParts(PartsType eParts, PlayerEquipParts eType, bool bActive)
	{
		if(null != listParts[(int)eParts])
		{
			foreach (EquipPartsData stParts in listParts[(int)eParts])
			{
				if(stParts.eParts == eType)
				{
					stParts.goParts.SetActive(bActive);
					if(bActive) {
						ActiveSetItemEffect(stParts.nPartsUID, bActive);
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Same as the slot-type overload, but matches the part UID.
	/// </summary>
	public void ActiveParts(PartsType type, int partsID, bool bActive)
	{
		if(null != listParts[(int)type])
		{
			foreach (EquipPartsData stParts in listParts[(int)type])
			{
				if(stParts.nPartsUID == partsID)
				{
					stParts.goParts.SetActive(bActive);
					if(bActive) {
						ActiveSetItemEffect(stParts.nPartsUID, bActive);
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// true shows the guard pants in slot 1 and hides slot 0; false does the reverse.
	/// </summary>
	public void ActivePants(bool bEquipGuard)
	{
		if(null != pantsObject[0] && null != pantsObject[0].goParts)
		{
			pantsObject[0].goParts.SetActive(!bEquipGuard);
		}
		if(null != pantsObject[1] && null != pantsObject[1].goParts)
		{
			pantsObject[1].goParts.SetActive(bEquipGuard);
		}
	}
	#endregion
	#region 팀 유니폼 착용 관련
	/// <summary>
	/// 팀에 등록된 팀 유니폼을 착용
	/// </summary>
	public void SetTeamEquip(TeamUniformData uniform)
	{
		if(null == uniform)
		{
			return;
		}

		uniformData = uniform;
		SetUniform(uniform);
		SetBackInfo(uniform);
	}

	/// <summary>
	/// Removes the uniform-derived parts from each category and destroys both pants objects; the
	/// pants slots keep their entries. For the catcher, the glove on the side opposite the batting
	/// hand is deleted.
	/// </summary>
	public void ResetTeamParts()
	{
		DeleteParts(PartsType.Common, PlayerEquipParts.body);
		DeleteParts(PartsType.Common, PlayerEquipParts.spike);
		DeleteParts(PartsType.Atk, PlayerEquipParts.body);
		DeleteParts(PartsType.Atk, PlayerEquipParts.head);
		DeleteParts(PartsType.Def, PlayerEquipParts.body);
		DeleteParts(PartsType.Def, PlayerEquipParts.head);

		bool bBatterIsLeft = Utility.IsLeftHand(false, player.playerBase.batterHand);
		DeleteParts(PartsType.Catcher, PlayerEquipParts.head);
		DeleteParts(PartsType.Catcher, bBatterIsLeft ? PlayerEquipParts.handR : PlayerEquipParts.handL);
		DeleteParts(PartsType.Catcher, PlayerEquipParts.spike);
		DeleteParts(PartsType.Catcher, PlayerEquipParts.C_body);
		DeleteParts(PartsType.Catcher, PlayerEquipParts.C_footGuard);
		
		if(null != pantsObject[0])
		{
			GameObject.Destroy(pantsObject[0].goParts);
		}
		if(null != pantsObject[1])
		{
			GameObject.Destroy(pantsObject[1].goParts);
		}
	}

	public void SetUniform(TeamUniformData uniform)
	{
		// In tool mode the previous team parts are removed before the new uniform is loaded.
		if(player.bTool)
		{
			ResetTeamParts();
		}

		PlayerPartsData playerPartsInfo = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
		if(null != playerPartsInfo)
		{
				// IsUseFatMesh picks the fat body and pants variants from the player's scale ID.
				EquipParts(PartsType.Common, IsUseFatMesh(playerPartsInfo.nScaleUID) ? uniform.nBodyFat : uniform.nBody);
				EquipPants(IsUseFatMesh(playerPartsInfo.nScaleUID), uniform, playerPartsInfo);

				// Must follow the body load, because it replaces materials on the body part.
				AddBackInfoMaterial();
				if(player.bTool == false) {
						// Outside tool mode the helmet is chosen and shown by SetActiveHelmat.
						// Inside tool mode it is chosen here from the batter hand and the helmet
						// setting, which defaults to 1.
						CheckSwitchParts(playerPartsInfo);
				}
				else {
					bool bEquipHelmet = PlayerPrefs.GetInt("InGame_Display_Helmat", 1) > 0 && playerPartsInfo.isGladiatorHelmet  ? true : false;
					if(playerPartsInfo.isGladiatorHelmet && bEquipHelmet == true) {
						EquipParts(PartsType.Atk, Utility.IsLeftHand(false, player.playerBase.batterHand) ? uniform.gladiatorHelmetL : uniform.gladiatorHelmetR);
					} else {
						EquipParts(PartsType.Atk, Utility.IsLeftHand(false, player.playerBase.batterHand) ? uniform.nHelmetL : uniform.nHelmetR);
					}
				}
				
				EquipParts(PartsType.Catcher, uniform.nCHelmet);
				EquipParts(PartsType.Catcher, uniform.nCGlove);
				EquipParts(PartsType.Catcher, uniform.nCFoot);
				EquipParts(PartsType.Catcher, uniform.nCBody);

				
				EquipParts(PartsType.Def, playerPartsInfo.nCapType == 0 ? uniform.nCap1 : uniform.nCap2);

				if(player.bTool == false) {
					// Shoes take the equipped item from the batting hash for batters and runners
					// and from the pitcher hash otherwise. This CheckEquipParts call also replaces
					// setList.
					int equiplist = uniform.nShoes;
					int nAdd = -1;
					Dictionary<PlayerEquipParts, int> playerEquipPartsHash = null;
					Dictionary<PlayerEquipParts, int> pitcherEquipPartsHash = null;
					bool bClone = false;
                    if (Match.Instance.dataMgr.gameMode == GameMode.Season) {
                        Match.Team team = player.isHomeTeam ? Match.Instance.gameMgr.homeTeam : Match.Instance.gameMgr.awayTeam;
                        bClone = team.isMyTeam ? false : true;
                    }
					Match.Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, bClone, out playerEquipPartsHash, out pitcherEquipPartsHash, out setList);
					if(player.isBatter || player.isRunner)
					{
						if (null != playerEquipPartsHash && 0 < playerEquipPartsHash.Count)
						{
							equiplist = ReplaceEquipItem(playerEquipPartsHash, equiplist,out nAdd);
						}
					} else {
						if (null != pitcherEquipPartsHash && 0 < pitcherEquipPartsHash.Count)
						{
							equiplist = ReplaceEquipItem(pitcherEquipPartsHash, equiplist,out nAdd);
						}
					}

					//기본 신발 장착 하드코딩인 듯 싶다.
					EquipParts(PartsType.Common, (-1 == equiplist) ? uniform.nShoes : equiplist);
				}
				else {
					EquipParts(PartsType.Common, uniform.nShoes);
				}

				// Body type 0 loads both long undershirt parts and type 2 the half undershirt;
				// other body types load neither.
				if(playerPartsInfo.nBodyType == 0){
					//팔 파츠 확인방법 수동으로 변경
					EquipParts(PartsType.Common, uniform.nUnderShirtLongL);
					EquipParts(PartsType.Common, uniform.nUnderShirtLongR);
				} else if(playerPartsInfo.nBodyType == 2) {
					EquipParts(PartsType.Common, uniform.nUnderShirtHalf);
				}
	    }
	}
	public void SetUniform_Low(TeamUniformData uniform)
	{
	}

	/// <summary>
	/// 등번호 관련 정보를 착용
	/// </summary>
	/// <param name="uniform"></param>
	public void SetBackInfo(TeamUniformData uniform)
	{
		if(null == uniform) {
			return;
		}
		TeamColorData strokeBack = TeamColorTBL.GetData(uniform.nStrokeColorBack);
		TeamColorData numBack = TeamColorTBL.GetData(uniform.nNumColorBack);

		if(null == strokeBack || null == numBack) {
			return;
		}

		TeamColorData nameColor = null ;
		// This returns only when the name color is not found, nNameColor is 0 and useNameTexture
		// is set; every other combination continues, even with nameColor null.
		if(null == (nameColor = TeamColorTBL.GetData(uniform.nNameColor)) && uniform.nNameColor == 0 && uniform.useNameTexture) {
				return;
		}
		
		TeamColorData strokeFront = null;
		TeamColorData numFront = null;
		// Front colors are looked up and required only when useFrontFont is set; otherwise
		// numFront and strokeFront stay null.
		if(uniform.useFrontFont) {
			//등번호 색상 검색중 오류 발생 시 등번호를 부착할 수 없으며, 리턴됨.
			if(null == (strokeFront = TeamColorTBL.GetData(uniform.nStrokeColorFront))) {
				return;
			}

			if(null == (numFront = TeamColorTBL.GetData(uniform.nNumColorFront))) {
				return;
			}
		}

		// These second stroke colors and the name stroke color are optional; each is checked for
		// null before use.
		TeamColorData strokeBack_2 = TeamColorTBL.GetData(uniform.nStroke2ColorBack);
		TeamColorData strokeFront_2 = TeamColorTBL.GetData(uniform.nStroke2ColorFront);

		TeamColorData nameColor2 = TeamColorTBL.GetData(uniform.nameStrokeColor);

		int returnState = player.playerBase.playerData.backNO;

        // 4.15 이벤트용 등번호
        if (Config.project == Config.ProjectType.CYVERA) {
            if (System.DateTime.Now.Month == 4) {
                if(System.DateTime.Now.Day == 15) {
                    returnState = 42;
                }
            }
        }
		string texName = "";
		string texName_B = "";
		bool bOneDigit = false;
		// 1000 uses one texture for both halves.
		if( returnState == 1000 )
		{
			texName = ResourcePathConfig.g_PathPlayerTextureBackNumber + uniform.fontType + "/" +
					  "BNM" + uniform.fontType + "21000";
			texName_B = texName;
		}
		else if(returnState > 99)
		{
			int nNum = returnState / 10;
			int nNum_2 = returnState % 100;
			texName = ResourcePathConfig.g_PathPlayerTextureBackNumber + uniform.fontType + "/" +
					  "BNM" + uniform.fontType + "310" + nNum;
			texName_B = ResourcePathConfig.g_PathPlayerTextureBackNumber + uniform.fontType + "/" +
					  "BNM" + uniform.fontType + "320" + nNum_2.ToString("D2");
		}
		else if ( returnState > 9 )					//	2자리 수 등번호
		{
			int nNum = returnState / 10;
			int nNum_B = returnState % 10;
			texName = ResourcePathConfig.g_PathPlayerTextureBackNumber + uniform.fontType + "/" +
					  "BNM" + uniform.fontType + "2100" + nNum;
			texName_B = ResourcePathConfig.g_PathPlayerTextureBackNumber + uniform.fontType + "/" +
						"BNM" + uniform.fontType + "2100" + nNum_B;
		}
		else									//	1자리 수 등번호
		{
			texName = ResourcePathConfig.g_PathPlayerTextureBackNumber + uniform.fontType + "/" +
					  "BNM" + uniform.fontType + "2100" + returnState;
			texName_B = texName;
			bOneDigit = true;
		}

        EquipPartsData stPartsData;
        if(false == GetEquipPartsData(PartsType.Common, PlayerEquipParts.body, out stPartsData))
        {
            return;
        }



        // GetComponentInChildren also checks the body object itself, and takes the first renderer
        // found.
        SkinnedMeshRenderer numberSMR = stPartsData.goParts.transform.GetComponentInChildren<SkinnedMeshRenderer>();

		if(null != numberSMR)
		{
			// Renderer.materials returns the renderer's own material instances, so the changes
			// below affect this player only and need no reassignment.
			Material[] materials = numberSMR.materials;
			for(int k = 0; k < materials.Length; k ++)
			{
				// Materials are matched by substring in their names. The NOFL and NOFR branches
				// read the front colors, which are set only when useFrontFont is on;
				// AddBackInfoMaterial installs those materials only in that case.
				if(materials[k].name.Contains("NOBL"))
				{
					//	Number Back Left
					Texture texture = partsMgr.GetTexture(texName);
					if(null != texture)
					{
						materials[k].SetColor("_Color1", numBack.color);
						materials[k].SetColor("_Color2", strokeBack.color);
						if(null != strokeBack_2) {
							materials[k].SetColor("_Color3", strokeBack_2.color);
						}
						materials[k].SetTexture("_MainTex", texture);
						if(bOneDigit == true) {
							materials[k].SetTextureOffset("_MainTex", new Vector2(-0.35f, 0));
						}
					}
				}
				else if(materials[k].name.Contains("NOFL"))
				{
					//	Number Front Left
					Texture texture = partsMgr.GetTexture(texName);
					if(null != texture)
					{
						materials[k].SetColor("_Color1", numFront.color);
						materials[k].SetColor("_Color2", strokeFront.color);
						if(null != strokeFront_2) {
							materials[k].SetColor("_Color3", strokeFront_2.color);
						}
						materials[k].SetTexture("_MainTex", texture);
						if(bOneDigit == true) {
							materials[k].SetTextureOffset("_MainTex", new Vector2(-0.35f, 0));
						}
					}
				}
				else if(materials[k].name.Contains("NOBR"))
				{
					//	Number Back Right
					Texture texture = partsMgr.GetTexture(texName_B);
					if(null != texture)
					{
						materials[k].SetColor("_Color1", numBack.color);
						materials[k].SetColor("_Color2", strokeBack.color);
						if(null != strokeBack_2) {
							materials[k].SetColor("_Color3", strokeBack_2.color);
						}
						materials[k].SetTexture("_MainTex", texture);
						if(bOneDigit == true) {
							materials[k].SetTextureOffset("_MainTex", new Vector2(0.35f, 0));
						}
					}
				}
				else if(materials[k].name.Contains("NOFR"))
				{
					//	Number Front Right
					Texture texture = partsMgr.GetTexture(texName_B);
					if(null != texture)
					{
						materials[k].SetColor("_Color1", numFront.color);
						materials[k].SetColor("_Color2", strokeFront.color);
						if(null != strokeFront_2) {
							materials[k].SetColor("_Color3", strokeFront_2.color);
						}
						materials[k].SetTexture("_MainTex", texture);
						if(bOneDigit == true) {
							materials[k].SetTextureOffset("_MainTex", new Vector2(0.35f, 0));
						}
					}
				}
				else if(materials[k].name.Contains("NAME"))
				{
					// When useNameTexture is off, the name material gets the NONAME texture and no
					// color. When it is on, the player's own name texture is tinted with
					// nameColor.
					PlayerPartsData playerPartsInfo = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
					if(null != playerPartsInfo)
					{
						//요부분의 1번키. 모드 수시확인변수. 키값이 0 이면 Name USE 가 아님 == 이름표 색헤 적용되면 안됨. 즉 신규 함수로 처리
						if(false == uniform.useNameTexture)
						{
							Texture texture = partsMgr.GetTexture("NONAME");
							if(null != texture)
							{
								materials[k].SetTexture("_MainTex", texture);
							}
						}
						else
						{						
							Texture texture = partsMgr.GetTexture(playerPartsInfo.szNameTexture);
							if(null != texture)
							{
								materials[k].SetColor("_Color", nameColor.color);
								if(null != nameColor2) {
									materials[k].SetColor("_Color2", nameColor2.color);
								}
								materials[k].SetTexture("_MainTex", texture);
							}
						}
					}
				}
			}
		}
	}
	public void	SetBackInfo_Low(TeamUniformData uniform)
	{
	}
	#endregion
	#region 장비 장착 스크립트.

	/// <summary>
	/// 장착 파츠 등 주요 파츠에 예외, 커스터마이징 해줘야 할 부분을 수정해주는 함수
	/// </summary>
	public void AddBackInfoMaterial()
	{
        // Requires a body part in the Common category. SetBackInfo later finds these slots by the
        // substrings NAME, NOBL, NOBR, NOFL and NOFR in the material names.
        EquipPartsData stPartsData;
        if(false == GetEquipPartsData(PartsType.Common, PlayerEquipParts.body, out stPartsData))
        {
            return;
        }
        SkinnedMeshRenderer smr = stPartsData.goParts.transform.GetComponentInChildren<SkinnedMeshRenderer>();
        if(null != smr)
		{
			Material[] materials = smr.materials;
			// Slots 1 to 3 are overwritten by index, so the body mesh must carry at least four
			// materials. Slots 4 and 5 are replaced only for front numbers and only when the array
			// is longer than 5.
			materials[1] = partsMgr.GetMaterial("SHD_00_NAME","NAME");

			//유니폼에 번호 뒷면 매터리얼 추가
			materials[2] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOBL");
			materials[3] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOBR");

			//앞면 등번호 사용
			if (uniformData != null && uniformData.useFrontFont && materials.Length > 5) {
				materials[4] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOFL");
				materials[5] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOFR");
			}
			// The array from materials is a copy, so the replaced slots take effect only once it
			// is assigned back.
			smr.materials = materials;
		}
	}

	public void AddBackInfomaterial_Low()
	{
	}

	#endregion
   #region 파츠 수정 관련 함수

	/// <summary>
	///  배트를 착용해서 교체한 다음 다시 장갑으로 교체할때 사용한다. 배트를 잠깐 떼어내서 다시 끼운다고 생각하면 됨
	/// </summary>
	public void CheckSwitchParts()
	{
		PlayerPartsData playerPartsInfo = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
		CheckSwitchParts(playerPartsInfo);
	}

	/// <summary>
	/// Does nothing until both a uniform and player part data exist. The part data is only
	/// null-checked; SetActiveHelmat looks it up again itself.
	/// </summary>
	public void CheckSwitchParts(PlayerPartsData partData)
	{
		if(null == uniformData) {
			return;
		}

		if(null == partData) {
			return;
		}
		SetActiveHelmat();

		ActiveUpdateOffScreen(true);
	}

	/// <summary>
	/// Chooses a helmet ID for the batting side and one for the other side, loads the first into
	/// the attack list, shows it and hides the other. Loading again is harmless, because AddParts
	/// rejects a UID already present and the new copy is destroyed.
	/// </summary>
	private void SetActiveHelmat() {
		PlayerPartsData playerPartsInfo = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
		if(null != playerPartsInfo) {
			int equip, notequip;
			//방어구 착용 led option에 따른 가디에이터 장착 유무
			bool enabled = PlayerPrefs.GetInt("InGame_Display_Helmat", 1) > 0 && playerPartsInfo.isGladiatorHelmet ? true : false;

			// 투수 타석 플레이어의 타격 방향을 고려 왼손 오른손 타격여부는 좌우 배터장갑의 진정한 획득자 결정자 이다!
			if(null != Match.Instance.gameMgr.playerMgr.pitcher) {
                // For the LTBH and RTBH hand values while a pitcher exists, player.isLeftHand
                // decides the side. Every other case uses Utility.IsLeftHand on the batter hand.
                if(PlayerHand.LTBH == player.playerBase.batterHand || PlayerHand.RTBH == player.playerBase.batterHand) {
				    if(player.isLeftHand == true) {
					    //왼손타격일때
					    equip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetL : uniformData.nHelmetL;
					    notequip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetR : uniformData.nHelmetR;
				    } else {
					    //오른손타격일때
					    equip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetR : uniformData.nHelmetR;
					    notequip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetL : uniformData.nHelmetL;
				    }
                } else { //양손잡이 외에 투수의 행동
                    if(Utility.IsLeftHand(false, player.playerBase.batterHand) == true) {
					    //왼손타격일때
					    equip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetL : uniformData.nHelmetL;
					    notequip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetR : uniformData.nHelmetR;
				    } else {
					    //오른손타격일때
					    equip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetR : uniformData.nHelmetR;
					    notequip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetL : uniformData.nHelmetL;
				    }
                }
			} else { //player
					if(Utility.IsLeftHand(false, player.playerBase.batterHand) == true) {
						//왼손타격일때
						equip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetL : uniformData.nHelmetL;
						notequip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetR : uniformData.nHelmetR;
					} else {
						//오른손타격일때
						equip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetR : uniformData.nHelmetR;
						notequip = playerPartsInfo.isGladiatorHelmet && enabled == true ? uniformData.gladiatorHelmetL : uniformData.nHelmetL;
					}
			}
			
			EquipParts(PartsType.Atk, equip);
			ActiveParts(PartsType.Atk, equip, true);
			ActiveParts(PartsType.Atk, notequip, false);
		}
	}

	#endregion

	#region 신체 변형 스크립트
	/// <summary>
	/// 신체 정보를 잡아주는 역활
	/// </summary>
	/// <param name="nScaleID"></param>
	public void LoadScaleData(int nScaleID)
	{
		// Applies local scale and position to each named bone. szName, localScale and localPos are
		// read with the same index, and names missing from hashBone are skipped.
		ScaleData stData = ScaleDataTBL.GetData(nScaleID);
		if(null != stData)
		{
			for(int k = 0; k < stData.szName.Length; k ++)
			{
				GameObject nameObject;
				if(hashBone.TryGetValue(stData.szName[k], out nameObject))
				{
					nameObject.transform.localScale = stData.localScale[k];
					nameObject.transform.localPosition = stData.localPos[k];
				}
			}
		}
	}

	public void CheckUseOriginalScaleParts(PlayerEquipParts type, Transform parentTM, GameObject targetObj)
	{
		switch(type)
		{
		case PlayerEquipParts.batL:
		case PlayerEquipParts.batR:
			//방망이의 크기와 방향에 진행방향(Z축)의 방망이의 스케일값이 들어가면 문제 -> 1로 고정시키고 방망이의 스케일값은 그대로 유지해준다
			Vector3 vec = Vector3.one;
			// Bats get the per-axis inverse of the root dummy's scale. Example: a root scale of
			// (1.25, 1, 0.8) gives (0.8, 1, 1.25). A zero axis gives infinity, since this is float
			// division. parentTM is not used.
			vec.x /=  player.playerRootDummy.transform.localScale.x;
			vec.y /=  player.playerRootDummy.transform.localScale.y;
			vec.z /=  player.playerRootDummy.transform.localScale.z;

			targetObj.transform.localScale = vec;
			break;
		}
	}

	public bool IsUseFatMesh(int scaleID)
	{
		// Decided only by the last decimal digit: 1204 gives 4, so it returns true, while 1202
		// returns false. Negative IDs give a negative remainder and so return false.
		if(scaleID % 10 >= 3)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Returns the first set containing partID, or 0 when none does or setList is empty.
    /// </summary>
    public int GetSetID(int partID)
    {
        foreach(KeyValuePair<int, List<int>> kvp in setList)
        {
            foreach(int id in kvp.Value)
            {
                if(id == partID)
                {
                    // 장비가 가진 세트 ID를 확인해 반환함.
                    return kvp.Key;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Appends every loaded list part whose UID appears in any set. A UID listed in two sets, or
    /// loaded in two categories, is added more than once. Pants are not searched.
    /// </summary>
    public void RegEquipSetPartsList()
    {
		foreach(KeyValuePair<int, List<int>> kvp in setList)
		{
			for(int i = 0; i < kvp.Value.Count; i ++)
			{
				for(int k = 0; k < listParts.Length; k ++)
				{
					foreach (EquipPartsData stParts in listParts[k])
					{
						if(kvp.Value[i] == stParts.nPartsUID)
                        {
                            equipSetPartsList.Add(stParts);
						}
					}
				}
			}
		}
    }

	/// <summary>
	/// In a non-tool AI game every set effect is switched off instead. Otherwise each active set
	/// part with both clips gets the highlight and restarts an animation: SetAnim when alwaysActive
	/// is on, otherwise SetAnimEnd when endPlay is true and SetAnim when false.
	/// </summary>
	public void ActiveSetItemEffectEnd(bool endPlay) {
		if(!player.bTool && Match.Instance.gameMgr.isAIGame) {
			SetOffEffectSetting();
			return;
		}

		foreach(EquipPartsData stParts in equipSetPartsList) {
			Animation anim = stParts.goParts.GetComponent<Animation>();
			if(null != anim && stParts.goParts.activeSelf == true) {
				if(stParts.goParts.activeSelf == true) {
					if(null != anim.GetClip("SetAnimEnd") && null != anim.GetClip("SetAnim")) {
						SetPartOffEffect(stParts.goParts, true);
						if(alwaysActive == true) {
							anim.Stop();
							anim.Rewind("SetAnim");
							anim.Play("SetAnim");
						} else {
							anim.Stop();
							anim.Rewind( endPlay ? "SetAnim" : "SetAnimEnd");
							anim.Play( endPlay ? "SetAnimEnd" : "SetAnim");
						}
					}
				} else {
					if(alwaysActive == false) {						
						SetPartOffEffect(stParts.goParts, false);
					}
				}
			}
		}
	}

    /// <summary>
    /// Runs only when effects are not suppressed by an AI game, playSetEffect is on and
    /// IsEnableSetItemEffect passes. partsID -1 targets every set part. Active parts with both
    /// clips loop SetAnim with the highlight when alwaysActive is on; otherwise they play SetAnim
    /// or SetAnimEnd as bshow says. Inactive parts lose the highlight unless alwaysActive is on.
    /// </summary>
    public void ActiveSetItemEffect(int partsID, bool bshow) {
		if(!player.bTool && Match.Instance.gameMgr.isAIGame) {
			SetOffEffectSetting();
			return;
		}

		if(!playSetEffect) {
			return;
		}

		if(IsEnableSetItemEffect())
        {
            foreach(EquipPartsData stParts in equipSetPartsList)
            {
                if(-1 == partsID || stParts.nPartsUID == partsID)
                {
                    Animation anim = stParts.goParts.GetComponent<Animation>();
					if(null != anim) {
						if(stParts.goParts.activeSelf == true) {
							if(null != anim.GetClip("SetAnimEnd") && null != anim.GetClip("SetAnim")) {
								if(alwaysActive == true)
								{
									SetPartOffEffect(stParts.goParts, true);
									anim.Stop();
									anim.Rewind("SetAnim");
									anim.Play("SetAnim");
								} else {
									anim.Stop();
									anim.Rewind( bshow ? "SetAnim" : "SetAnimEnd");
									anim.Play( bshow ? "SetAnim" : "SetAnimEnd");
								}
							}
						} else {
							if(alwaysActive == false) {	
								SetPartOffEffect(stParts.goParts, false);
							}
						}
					}
                }
            }
        }
    }

	/// <summary>
	/// alwaysActive passes before any other check, even in tool mode. Otherwise only a non-tool,
	/// non-AI game in one of the five listed states passes. moduleCheck is not read.
	/// </summary>
	public bool IsEnableSetItemEffect(bool moduleCheck = false) {
		if(alwaysActive == true) { 
			return true;
		}

		if(!player.bTool) { // Not TOOL
			if(Match.Instance.gameMgr.isAIGame == true) {
				return false;
			}

			if(Match.Instance.gameMgr.GetGameState() == Match.StateType.Playing ||
				Match.Instance.gameMgr.GetGameState() == Match.StateType.BatterAdmission ||
				Match.Instance.gameMgr.GetGameState() == Match.StateType.PitcherAdmission ||
				Match.Instance.gameMgr.GetGameState() == Match.StateType.PlayerStatusView ||
				Match.Instance.gameMgr.GetGameState() == Match.StateType.ChangePlayer) {
				return true;
			}
		}
		return false;
	}

	public void SetOffEffectSetting() {
		//entrance.changeTeam 에 SetParts 만 호출하면 연출은 전부 지워지니 method화해서 쓰도록 하자
		if(Match.Instance.gameMgr.curModuleType == PlayModuleType.NetworkAI) { // 이 조건은 원한 정확하게는 ResetPlayer가 호출 됬을때 라고 예상하는데 AI로 한정짓는다구 하니까 이정도로 해뒀다
			return;
		}

		foreach(EquipPartsData equipPartsData in equipSetPartsList)
		{
			//hero 이펙트가 손에 파생되서 나오는거 안나오게 처리..
			Animation anim = equipPartsData.goParts.GetComponent<Animation>();
			
			// Clips are rewound and stopped only on parts that have both set clips, but every set
			// part gets its material reset below.
			if(null != anim && null != anim.GetClip("SetAnimEnd") && null != anim.GetClip("SetAnim")) {
				//Clip 을 멈추고
				anim.Rewind();
				anim.Stop();
			}
			//파츠에 SetOff연출을 시킨다
			SetPartOffEffect(equipPartsData.goParts, false);
		}
	}

	/// <summary>
	/// 해당 파츠 오브젝트에 SetOn/Off연출을 줍니다.
	/// </summary>
	/// <param name="go">파츠 오브젝트</param>
	/// <param name="bActive">SetOn/Off</param>
	public void SetPartOffEffect(GameObject go, bool bActive) {
		// Uses the last two materials of the part's own renderer: the last one gets _Alpha and
		// _Offset, the one before it gets the rim color alpha and _RimPower. The renderer must
		// have at least two materials. The highlight sets alpha 0.11, rim alpha 1 and power 2.5;
		// the reset sets 1, 0.001 and 100.
		if(null != go) {
			SkinnedMeshRenderer sm = go.GetComponent<SkinnedMeshRenderer>();
			if(null != sm) {
				Material[] materials = sm.materials;
				if(true == bActive) {
					//보라색 스킨 연출
					materials[(materials.Length - 1)].SetFloat("_Alpha", 0.11f);
					materials[(materials.Length - 1)].SetFloat("_Offset", 4.0f);
					
					//Rim 바뀌늠
					Color setColor = materials[(materials.Length - 2)].GetColor("_RimColor");
					setColor.a = 1.0f;
					materials[(materials.Length - 2)].SetColor("_RimColor", setColor);
					materials[(materials.Length - 2)].SetFloat("_RimPower", 2.5f);

					//가운데사이즈 연출
					Animation anim = go.GetComponent<Animation>();
					// Turning the highlight on also sets SetAnim to loop with playAutomatically,
					// then disables and re-enables the Animation component right after.
					if(null != anim && null != anim.GetClip("SetAnim")) {
						anim.wrapMode = WrapMode.Loop;
						anim.playAutomatically = true;
						anim.enabled = false;
						anim.enabled = true;
					}
				} else {
					//기존 색으로 바꿈
					materials[(materials.Length - 1)].SetFloat("_Alpha", 1.00f);
					materials[(materials.Length - 1)].SetFloat("_Offset", 4.0f);
					
					//Rim 수정
					Color setColor = materials[(materials.Length - 2)].GetColor("_RimColor");
					setColor.a = 0.001f;
					materials[(materials.Length - 2)].SetColor("_RimColor", setColor);
					materials[(materials.Length - 2)].SetFloat("_RimPower", 100);
				}

				sm.sharedMaterials = materials;
			}
		}
	}

	#endregion
	#region Package - Bone Parsing
	/// <summary>
	/// Callback type that DoIterate invokes once for each child object.
	/// </summary>
	public delegate void ChildHandler(GameObject child);
	/// <summary>
	/// Rebuilds hashBone from the root dummy down, so stale bones from an earlier build do not
	/// remain. The root dummy is stored under "Root_Dummy" before the walk, so a descendant with
	/// that name is skipped.
	/// </summary>
	public void LoadBiped()
	{
		if(null == hashBone) {
			hashBone = new Dictionary<string, GameObject>();
		}
		hashBone.Clear();
		hashBone.Add("Root_Dummy", player.playerRootDummy);
		IterateChildren(player.playerRootDummy, CHCallBack, true);
		
	}
	//!@	Call each child and sub-child of the object.
	public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
	{
		DoIterate(gameObject, childHandler, recursive);
	}
	//!@	Iterating
	private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
	{
		// Depth-first pre-order walk: each child is passed to the handler before its own children,
		// and the recursion goes one level deeper per hierarchy level.
		int iChild = 0;
		Transform child = null;
		for(iChild = 0; iChild < gameObject.transform.childCount; iChild++)
		{
			child = gameObject.transform.GetChild(iChild);
			childHandler.Invoke(child.gameObject);
			if(recursive)
			{	
				DoIterate(child.gameObject, childHandler, recursive);
			}
		}
	}
	//!@ Collect the child of the object.
	private void CHCallBack(GameObject child)
	{
		// When several bones share a name, the first one met in the walk is kept.
		if(false == hashBone.ContainsKey(child.name))
		{
			hashBone.Add(child.name, child);
		}		
	}
	#endregion
}
