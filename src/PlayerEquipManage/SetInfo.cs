/*
 * Holds the equipment-management screen's selection state. This covers the selected player card,
 * the player list's filter and sort settings, the equipment picked in the list, and the two-step
 * "change equipment" picks. Most members are read-only properties derived from a stored PlayerBase
 * or EquipBase, returning 0, false or null when nothing is stored. Choosing a new player clears
 * both change picks first. The change flow moves from DestSelect to SrcSelect once a destination
 * is set.
 */
namespace PlayerEquipManage
{
  using System.Collections.Generic;


  using TeamManage.Equip;

  // 선수 장비 관련 로컬 데이터.
  public class SetInfo
  {
    /// <summary>
    /// Wraps one player; uID is 0 when empty, and isValid needs a positive unique ID.
    /// </summary>
    public class CardInfo
    {
      public PlayerBase player { get; private set; }
      public int uID { get { return null != player ? player.uniqueID : 0; } }
      public bool isValid { get { return 0 < uID ? true : false; } }
      /// <summary>
      /// True when the player's equipment reports at least one set; false with no player.
      /// </summary>
      public bool isSetEquip { get { return null != player ? 0 < player.equipment.GetSetCount() : false; } }

      public CardInfo()
      {
        Reset();
      }

      public void SetCard( PlayerBase _player )
      {
        player = null;
        player = _player;
      }

      public void Reset()
      {
        player = null;
      }
    }

    public CardInfo selCardInfo { get; private set; }
    /// <summary>
    /// selCardInfo is created in the constructor, so only the player it holds can be null.
    /// </summary>
    public PlayerBase selPlayer { get { return selCardInfo.player; } }
    public int selPlayerUID { get { return selCardInfo.uID; } }
    public bool isSelPlayer { get { return selCardInfo.isValid; } }
    public bool isSetEquip { get { return selCardInfo.isSetEquip; } }

    public int showItemID { get; private set; }
    /// <summary>
    /// Only positive item IDs count as shown.
    /// </summary>
    public bool isShowItem { get { return 0 < showItemID ? true : false; } }

    public TeamManage.PlayerSetInfo playerSetInfo;
    public RosterType rosterFilterType { get { return playerSetInfo.rosterType; } }
    public PlayerFilterType posFilterType { get { return playerSetInfo.filterType; } }
    public TeamManage.Equip.PlayerSortType playerSortType { get { return playerSetInfo.sortType; } }

    public SetInfo()
    {
      selCardInfo = new CardInfo();
      playerSetInfo = new TeamManage.PlayerSetInfo();
    }

    /// <summary>
    /// Resets the change picks and returns selectState to DestSelect before storing the new player;
    /// list filters and sort settings are kept.
    /// </summary>
    public void SetPlayer( PlayerBase player )
    {
      // 선수 정보 변경 되어짐에 따라 선택 된 상태를 리셋 한다.
      ResetChangeDestEquip();

      selCardInfo.SetCard(player);
    }

    public void ResetSelPlayer()
    {
      // Unlike SetPlayer, this reinitializes the player list's filter and sort settings but leaves
      // the change picks as they are.
      selCardInfo.Reset();
      playerSetInfo.Initialize();
    }

    public void SetShowItem( int itemID )
    {
      showItemID = itemID;
    }

    // 선수 장비 List Sort 타입 셋
    public void SetSortType( TeamManage.Equip.PlayerSortType type )
    {
      playerSetInfo.SetSortType(type);
    }

    // 선수 장비 List Filter 타입 셋
    public void SetRosterFilterType( RosterType type )
    {
      playerSetInfo.SetRosterType(type);
    }

    // 선수 장비 List 포지션 타입 셋
    public void SetPosFilterType( PlayerFilterType type )
    {
      playerSetInfo.SetFilterType(type);
    }

    // 장비 목록 필터 타입 셋
    public void SetEquipFilterType( EquipFilterType type )
    {
      equipFilterType = type;
    }

    // 장비 목록 소트 타입 셋.
    public void SetEquipSortType( EquipSortType type )
    {
      equipSortType = type;
    }

    #region 장비 List 관련 데이터;
    public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
    public EquipBase equipBase { get; private set; }
    public PlayerEquipData eqItemData { get { return null != equipBase ? equipBase.equipData : null; } }
    public int eqUniqueID { get { return null != equipBase ? equipBase.uniqueID : 0; } }
    public int eqItemID { get { return null != equipBase ? equipBase.itemID : 0; } }

    // 유효가능한지 체크. 
    public bool isEQData { get { return null != equipBase ? equipBase.isEQData : false; } }
    #endregion;

    #region EQUIP MODE
    public EquipBase playerModeEQBase { get; private set; }
    public int playerModeEQUID { get { return null != playerModeEQBase ? playerModeEQBase.uniqueID : 0; } }
    public int playerModeEQItemID { get { return null != playerModeEQBase ? playerModeEQBase.itemID : 0; } }
    public bool isPlayerModeItem { get { return null != playerModeEQBase ? playerModeEQBase.isValid : false; } }

    public bool isEquipSlotFlip { get; private set; }

    public EquipBase equipModeEQBase { get; private set; }
    public int equipModeEQUID { get { return null != equipModeEQBase ? equipModeEQBase.uniqueID : 0; } }
    public int equipModeEQItemID { get { return null != equipModeEQBase ? equipModeEQBase.itemID : 0; } }
    public bool isEquipModeItem { get { return null != equipModeEQBase ? equipModeEQBase.isValid : false; } }

    /// <summary>
    /// '장비 변경' 목적지 장비
    /// </summary>
    public EquipBase changeDestEquip { get; private set; }

    /// <summary>
    /// '장비 변경' 소스 장비
    /// </summary>
    public EquipBase changeSrcEquip { get; private set; }

    /// <summary>
    /// True only when a source is set and its isValid is true.
    /// </summary>
    public bool isInvalidchangeSrcEquip { get { return null != changeSrcEquip && changeSrcEquip.isValid ? true : false; } }

    public SelectState selectState { get; private set; }

    public EquipSortType equipSortType { get; private set; }
    public EquipFilterType equipFilterType { get; private set; }

    public StepType stepType { get; private set; }
    #endregion

    public void ResetEquipModeEquip()
    {
      equipModeEQBase = null;
    }

    private bool IsEqurlsByEQListData( EquipBase _eqBase )
    {
      // False when either side is null; otherwise equality is decided by EquipBase.Equals.
      if(null != equipBase && null != _eqBase )
      {
        return equipBase.Equals(_eqBase);
      }

      return false;
    }

    public void ResetEquipListEquipID()
    {
      equipBase = null;
    }

    /// <summary>
    /// '장비 교체' 모드 진행을 위한 목적지 장비를 설정.
    /// </summary>
    /// <param name="dest"></param>
    public void SetChangeDestEquip( EquipBase dest )
    {
      // Moves the flow to SrcSelect; any source picked earlier is kept.
      changeDestEquip = dest;
      selectState = SelectState.SrcSelect;
    }

    /// <summary>
    /// '장비 교체' 모드 진행을 위한 소스 장비를 설정.
    /// </summary>
    /// <param name="src"></param>
    public void SetChangeSrcEquip( EquipBase src )
    {
      // Picking the same source again, matched by unique ID, clears it. For example, picking item
      // 12 twice leaves no source. selectState is unchanged either way.
      if (null != changeSrcEquip && changeSrcEquip.uniqueID == src.uniqueID )
      {
        changeSrcEquip = null;
        return;
      }

      changeSrcEquip = src;
    }

    /// <summary>
    /// '장비 교체' 목적지 장비를 리셋 한다.
    /// </summary>
    public void ResetChangeDestEquip()
    {
      // Clears both picks and restarts the flow at DestSelect.
      changeDestEquip = null;
      changeSrcEquip = null;
      selectState = SelectState.DestSelect;
    }

    /// <summary>
    /// '장비 교체' 진행을 위한 선택 된 장비를 리셋 한다.
    /// </summary>
    public void ResetChangeSrcEquip()
    {
      // Clears only the source; the destination stays and the flow waits at SrcSelect.
      changeSrcEquip = null;
      selectState = SelectState.SrcSelect;
    }

    #region 장비 목록 리스트 타입 셋
    public void SetStepType( StepType type )
    {
      stepType = type;
    }

    public void SetEquipSlotFlip( bool isFlip )
    {
      isEquipSlotFlip = isFlip;
    }
    #endregion
  }
}
