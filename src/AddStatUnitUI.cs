/*
 * Shows a player's stat rows and, beside each row, a preview of that stat with a chosen equipment
 * item fitted. AddStatUnitUI.Apply first fills the rows for the selected player. For each row it
 * sets the stat type on both the stat panel and the StatAddUI slot at the same index, using the
 * pitcher list or the batter list of seven stats. It then colours each value by whether equipment
 * changes it. Next it equips the chosen item on the player returned by Clone, and each StatAddUI
 * slot compares that player's stat with the selected player's.
 */
using UnityEngine;

using PlayerEquipManage;

[System.Serializable]
public class StatAddUI
{
  [SerializeField]
  UILabel label_AddStat;

  [SerializeField]
  UISprite sprite_ArrowIcon;

  /// <summary>
  /// Set by AddStatUnitUI.SetStatAddType before Apply is called; a type not handled in GetValue
  /// gives 0 for both players and so the "equal" colour.
  /// </summary>
  public UnitEnum.PlayerStat statType; // Apply 상황에서 타입을 다시 계산 하는것보다 외부에서 받아두는 형식으로 동작케 한다.

  public void SetType( UnitEnum.PlayerStat _statType )
  {
    statType = _statType;
  }

  /// <summary>
  /// The label shows the clone's full value, not the difference, coloured by how it compares with
  /// the selected player's value. For example, selected 50 and clone 55 shows "55" in the colour
  /// GetLabelColor picks when the clone is higher. The arrow is always shown in colour-table entry
  /// 4.
  /// </summary>
  public void Apply( PlayerBase selPlayer, PlayerBase clonePlayer )
  {
    // Turns the label and arrow back on, since Reset hides both.
    SetActive(true);

    int selValue = GetValue(selPlayer);
    int cloneValue = GetValue(clonePlayer);

    UIUtil.SetLabel(label_AddStat, cloneValue.ToString());
    UIUtil.SetColor(label_AddStat, GetLabelColor(selValue, cloneValue));
    UIUtil.SetActive(sprite_ArrowIcon, true);
    UIUtil.SetColor(sprite_ArrowIcon, ContentsColorTBL.GetColor(4));
  }

  public void Reset()
  {
    SetActive(false);
  }

  public void SetActive( bool bAcitve )
  {
    UIUtil.SetActive(label_AddStat, bAcitve);
    UIUtil.SetActive(sprite_ArrowIcon, bAcitve);
  }

  /// <summary>
  /// Maps the slot's stat type to the PlayerAddStat of the same name and reads it from the player;
  /// a null player or an unlisted type leaves the result at 0.
  /// </summary>
  int GetValue( PlayerBase player )
  {
    int _statValue = 0;
    switch (statType)
    {
      case UnitEnum.PlayerStat.P_Stamina:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.P_Stamina);
      }
      break;

      case UnitEnum.PlayerStat.P_Recovery:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.P_Recovery);
      }
      break;

      case UnitEnum.PlayerStat.P_Spirits:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.P_Spirits);
      }
      break;

      case UnitEnum.PlayerStat.P_Control:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.P_Control);
      }
      break;

      case UnitEnum.PlayerStat.P_Speed:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.P_Speed);
      }
      break;

      case UnitEnum.PlayerStat.P_Movement:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.P_Movement);
      }
      break;

      case UnitEnum.PlayerStat.P_Power:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.P_Power);
      }
      break;

      case UnitEnum.PlayerStat.B_LContact:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.B_LContact);
      }
      break;

      case UnitEnum.PlayerStat.B_RContact:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.B_RContact);
      }
      break;

      case UnitEnum.PlayerStat.B_Power:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.B_Power);
      }
      break;

      case UnitEnum.PlayerStat.B_Throw:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.B_Throw);
      }
      break;

      case UnitEnum.PlayerStat.B_Speed:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.B_Speed);
      }
      break;

      case UnitEnum.PlayerStat.B_Defense:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.B_Defense);
      }
      break;

      case UnitEnum.PlayerStat.B_Eye:
      {
        _statValue = null == player ? 0 : player.GetStat(PlayerAddStat.B_Eye);
      }
      break;

    }

    return _statValue;
  }

  // sel의 경우 낮으면 +, 높으면 -, 같으면 그대로.
  UnityEngine.Color GetLabelColor(int selValue, int cloneValue)
  {
    // Worked cases: selected 40 and clone 45 takes entry 17; selected 45 and clone 40 takes entry
    // 20; equal values take entry 7.
    if (selValue < cloneValue)
    {
      return ContentsColorTBL.GetColor(17);
    }
    else if (cloneValue < selValue)
    {
      return ContentsColorTBL.GetColor(20);
    }
    else
    {
      return ContentsColorTBL.GetColor(7);
    }
  }
}

public class AddStatUnitUI : UIBase
{
  public Unit.PlayerStatUI uiPlayerStat;
  /// <summary>
  /// Slots are indexed in the same order as the stat rows; if the array is shorter than the seven
  /// rows, the extra rows simply get no preview, because SetStatAddType checks the length.
  /// </summary>
  public StatAddUI[] uiStatAdd;

  /// <summary>
  /// Both are passed to PlayerBase.GetStat: Init turns on bits 0–2 here and bits 0–3 in
  /// addEquipFlag, and SetStatColor compares the two results.
  /// </summary>
  Bit32Flag noneEquipFlag;
  Bit32Flag addEquipFlag;

  /// <summary>
  /// False when the array is null or empty; every method that loops over the preview slots returns
  /// early on false.
  /// </summary>
  public bool isValidStatAdd { get { return null != uiStatAdd && 0 < uiStatAdd.Length ? true : false; } }

  public override void Init()
  {
    base.Init();
    // 장착 여부 상관 없이 3장착
    // 선수 일반 스텟
    noneEquipFlag.Active(new int[] { 0, 1, 2 });
    // 무기 장착
    addEquipFlag.Active(new int[] { 0, 1, 2, 3 });
  }

  /// <summary>
  /// Order matters: SetPlayerStat assigns each preview slot its stat type, which SetStatAdd then
  /// relies on when reading values.
  /// </summary>
  public void Apply( PlayerEquipManage.SetInfo setInfo )
  {
    SetPlayerStat(setInfo.selPlayer);

    SetStatAdd(setInfo);
  }

  void SetPlayerStat(PlayerBase player)
  {
    if( null != player && null != uiPlayerStat )
    {
      // Running row index, so rows 0–6 receive the seven stats in the order listed, and the same
      // index addresses both the stat panel row and the preview slot.
      int count = 0;
      if (player.isPitcher)
      {
        AllSetType(count++, player, UnitEnum.PlayerStat.P_Control);
        AllSetType(count++, player, UnitEnum.PlayerStat.P_Movement);
        AllSetType(count++, player, UnitEnum.PlayerStat.P_Power);
        AllSetType(count++, player, UnitEnum.PlayerStat.P_Speed);
        AllSetType(count++, player, UnitEnum.PlayerStat.P_Stamina);
        AllSetType(count++, player, UnitEnum.PlayerStat.P_Spirits);
        AllSetType(count++, player, UnitEnum.PlayerStat.P_Recovery);
      }
      else
      {
        AllSetType(count++, player, UnitEnum.PlayerStat.B_LContact);
        AllSetType(count++, player, UnitEnum.PlayerStat.B_RContact);
        AllSetType(count++, player, UnitEnum.PlayerStat.B_Power);
        AllSetType(count++, player, UnitEnum.PlayerStat.B_Eye);
        AllSetType(count++, player, UnitEnum.PlayerStat.B_Speed);
        AllSetType(count++, player, UnitEnum.PlayerStat.B_Defense);
        AllSetType(count++, player, UnitEnum.PlayerStat.B_Throw);
      }
      // Called only after every row has its type, so the panel applies the player with all seven
      // types in place.
      uiPlayerStat.Apply(player);
    }
  }

  // 장비를 착용한 명수에 따른 선수 스텟의 컬러링.
  void SetStatColor( int index, PlayerBase player, UnitEnum.PlayerStat type )
  {
    // The stat is read twice, with bits 0–2 and with bits 0–3. If the two match, bit 3 adds
    // nothing and the value takes entry 7; otherwise it takes entry 12. For example, 60 vs 64
    // gives entry 12.
    int statNone = player.GetStat(ConvertTo(type), noneEquipFlag);
    int statTotal = player.GetStat(ConvertTo(type), addEquipFlag);

    uiPlayerStat.SetType(index, type);

    // 예외 처리.
    if( null != uiPlayerStat && null != uiPlayerStat.stats && index < uiPlayerStat.stats.Length )
    {
      // 선수에 무기 착용이 장착 됨에 따른 스텟 변화가 발생 했다면, Blue 처리.
      UIUtil.SetColor(uiPlayerStat.stats[index].label_StatValue, statNone == statTotal ? ContentsColorTBL.GetColor(7) : ContentsColorTBL.GetColor(12) );
    }
  }

  // UnitEnum.PlayerSpecialKey2 역할과 비슷.
  PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat )
  {
    // Maps each of the fourteen panel stat types to the same-named PlayerAddStat; any other value
    // returns PlayerAddStat.Max, which is then passed to GetStat as is.
    switch( stat )
    {
      case UnitEnum.PlayerStat.P_Power       : return PlayerAddStat.P_Power;
      case UnitEnum.PlayerStat.P_Control     : return PlayerAddStat.P_Control; 
      case UnitEnum.PlayerStat.P_Movement    : return PlayerAddStat.P_Movement;
      case UnitEnum.PlayerStat.P_Speed       : return PlayerAddStat.P_Speed;
      case UnitEnum.PlayerStat.P_Stamina     : return PlayerAddStat.P_Stamina;
      case UnitEnum.PlayerStat.P_Spirits     : return PlayerAddStat.P_Spirits;
      case UnitEnum.PlayerStat.P_Recovery    : return PlayerAddStat.P_Recovery;
      case UnitEnum.PlayerStat.B_RContact    : return PlayerAddStat.B_RContact;
      case UnitEnum.PlayerStat.B_LContact    : return PlayerAddStat.B_LContact;
      case UnitEnum.PlayerStat.B_Power       : return PlayerAddStat.B_Power;
      case UnitEnum.PlayerStat.B_Eye         : return PlayerAddStat.B_Eye;
      case UnitEnum.PlayerStat.B_Speed       : return PlayerAddStat.B_Speed;
      case UnitEnum.PlayerStat.B_Defense     : return PlayerAddStat.B_Defense;
      case UnitEnum.PlayerStat.B_Throw       : return PlayerAddStat.B_Throw;

      default                                : return PlayerAddStat.Max;
    }
  }

  void SetStatAdd( PlayerEquipManage.SetInfo setInfo)
  {
    // The item is fitted on the player returned by Clone and that player is compared with
    // setInfo.selPlayer.
    PlayerBase basePlayer = setInfo.selPlayer.Clone();

    if (setInfo.isEQData)
    {
      // 기존 장비를 해제 하고
      if ( null != setInfo.eqItemData )
      {
        // First removes whatever occupies the chosen item's equip slot, then equips the chosen
        // item ID in that slot. When eqItemData is null the swap is skipped and the clone is
        // compared as Clone returned it.
        basePlayer.OnUnEquip(setInfo.eqItemData.enum_EquipType);
        basePlayer.OnEquip(setInfo.eqItemData.enum_EquipType, setInfo.eqItemID);
      }

      // 해당 선수에 선택 된 장비를 장착 했을때 스텟 계산 후 ApplyStat 한다.
      ApplyAddStat(setInfo.selPlayer, basePlayer);
    }
    else
    {
      // No valid item is picked, so every preview slot is hidden.
      ResetAddStat();
    }
  }
  #region PRIVATE

  #region PLAYER STAT
  void AllSetType( int index, PlayerBase player, UnitEnum.PlayerStat _statType )
  {
    uiPlayerStat.SetType(index, _statType);
    SetStatColor(index, player, _statType);
    SetStatAddType(index, _statType);
  }
  #endregion // PLAYER STAT

  #region STAT Add
  void SetStatAddType( int index, UnitEnum.PlayerStat _statType)
  {
    if( false == isValidStatAdd)
    {
      return;
    }

    if( index < uiStatAdd.Length )
    {
      uiStatAdd[index].SetType(_statType);
    }
  }

  void ApplyAddStat( PlayerBase selPlayer, PlayerBase clonePlayer )
  {
    if( false == isValidStatAdd)
    {
      return;
    }
    
    // A null clone hides every slot instead of comparing.
    if (null == clonePlayer)
    {
      for (int i = 0; i < uiStatAdd.Length; ++i)
      {
        uiStatAdd[i].Reset();
      }
      return;
    }

    for ( int i = 0; i < uiStatAdd.Length; ++i)
    {
      uiStatAdd[i].Apply(selPlayer, clonePlayer);
    }
  }

  // 스텟 Add 텍스트.
  void ResetAddStat()
  {
    if( false == isValidStatAdd)
    {
      return;
    }

    for( int i = 0; i < uiStatAdd.Length; ++i )
    {
      uiStatAdd[i].Reset();
    }
  }
  #endregion // STAT Add
  #endregion // PRIVATE
}
