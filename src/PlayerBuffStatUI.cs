/*
 * Shows seven player stat rows, each with a bonus and the resulting value. Awake caches each row's
 * marker sprite and two labels, plus two anchor positions. ApplyPlayer resets the rows and assigns
 * pitcher or batter stat types to a PlayerStatUI on the same GameObject. SetAddStat then fills
 * each row with the bonus and the capped sum of bonus and player stat. UItype selects the preview
 * layout, which shows "-" for zero bonuses, or the equipment layout, which hides the bonus parts
 * of zero rows.
 */
using UnityEngine;
using System;
using Unit;


public class PlayerBuffStatUI : MonoBehaviour {

	public enum Type {

		previewpopup	= 0,	//정보보기
		equipment		,		//장비팝업

	}

	public enum transformtype
	{
		none = 0,
		buff,
	}

	[SerializeField] Type UItype;
	/// <summary>
	/// Each entry needs children named Sprite_stateColor, Label_item and Label_buff; the cached
	/// arrays below hold seven slots.
	/// </summary>
	[SerializeField] GameObject[] statItem;		// 7개

	PlayerBase player;

	UISprite[] stateColor = new UISprite[7];
	UILabel[] itemValue = new UILabel[7];
	UILabel[] buffaddValue = new UILabel[7];
	/// <summary>
	/// Index 0 is the original local position and index 1 is the same position moved 6.07 units
	/// left on x; transformtype values index this array.
	/// </summary>
	Vector3[] position = new Vector3[2];	//none / buff

	//--------------------------------------------------------------------------------------------
	public void Awake()
	{
		// Must run before SetDef or SetAddStat, which read these cached arrays.
		for (int i = 0; i < statItem.Length ; i++)
		{
			stateColor[i] = GameObjectUtil.FindChildComponentByName<UISprite>(statItem[i].transform, "Sprite_stateColor");
			itemValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "Label_item");
			buffaddValue[i] = GameObjectUtil.FindChildComponentByName<UILabel>(statItem[i].transform, "Label_buff");
		}

		position[0] = transform.localPosition;
		position[1] = position[0];
		position[1].x -= 6.07f;
	}

	//--------------------------------------------------------------------------------------------
	public void ApplyPlayer(PlayerBase pBase)
	{
		// Rows are reset first, so values from a previously shown player do not remain.
		SetDef();
		this.player = pBase;
		// pBase must not be null here; isPitcher picks which seven stats the PlayerStatUI rows
		// show, in the same order SetAddStat fills them.
		if(player.isPitcher)
		{			
			this.GetComponent<PlayerStatUI>().SetType(0,UnitEnum.PlayerStat.P_Control);
			this.GetComponent<PlayerStatUI>().SetType(1,UnitEnum.PlayerStat.P_Movement);
			this.GetComponent<PlayerStatUI>().SetType(2,UnitEnum.PlayerStat.P_Power);
			this.GetComponent<PlayerStatUI>().SetType(3,UnitEnum.PlayerStat.P_Speed);
			this.GetComponent<PlayerStatUI>().SetType(4,UnitEnum.PlayerStat.P_Stamina);
			this.GetComponent<PlayerStatUI>().SetType(5,UnitEnum.PlayerStat.P_Spirits);
			this.GetComponent<PlayerStatUI>().SetType(6,UnitEnum.PlayerStat.P_Recovery);
		}
		else
		{
			this.GetComponent<PlayerStatUI>().SetType(0,UnitEnum.PlayerStat.B_LContact);
			this.GetComponent<PlayerStatUI>().SetType(1,UnitEnum.PlayerStat.B_RContact);
			this.GetComponent<PlayerStatUI>().SetType(2,UnitEnum.PlayerStat.B_Power);
			this.GetComponent<PlayerStatUI>().SetType(3,UnitEnum.PlayerStat.B_Eye);
			this.GetComponent<PlayerStatUI>().SetType(4,UnitEnum.PlayerStat.B_Speed);
			this.GetComponent<PlayerStatUI>().SetType(5,UnitEnum.PlayerStat.B_Defense);
			this.GetComponent<PlayerStatUI>().SetType(6,UnitEnum.PlayerStat.B_Throw);
		}

	}
	public void SetDef()
	{
		// Returns to the unshifted anchor; every row then shows "-" with its marker and bonus
		// label hidden.
		transform.localPosition = position[(int)transformtype.none];
		for (int i = 0 ; i < buffaddValue.Length ; i++)
		{
			UIUtil.SetActive(itemValue[i],true);
			UIUtil.SetLabel(itemValue[i], "-");
			UIUtil.SetActive(stateColor[i],false);
			UIUtil.SetActive(buffaddValue[i],false);
		}
	}

	/// <summary>
	/// Stores the player for the row methods, which read its stats; with a null player the pitcher
	/// stat set is used and the player part of each sum is 0.
	/// </summary>
	public void SetAddStat(PlayerBase _player, StatUnit statUnit = null)
	{
		player = _player;
		if(_player == null)
		{
			SetAddStat(statUnit);
		}
		else
		{
			SetAddStat(statUnit,_player.isPitcher);
		}
	}
	void SetAddStat(StatUnit statUnit , bool bPitcher = true)
	{
		if (UItype == Type.previewpopup)
		{
			// A null statUnit moves the panel to the shifted position; a non-null one keeps the
			// original position.
			transformtype htype = (statUnit != null) ? transformtype.none : transformtype.buff;
			transform.localPosition = position[(int)htype];
			// index++ walks rows 0 to 6 in step with the stat order used by ApplyPlayer.
			int index = 0;
			if(bPitcher)
			{
				SetAddStat(index++,statUnit,PlayerAddStat.P_Control);
				SetAddStat(index++,statUnit,PlayerAddStat.P_Movement);
				SetAddStat(index++,statUnit,PlayerAddStat.P_Power);
				SetAddStat(index++,statUnit,PlayerAddStat.P_Speed);
				SetAddStat(index++,statUnit,PlayerAddStat.P_Stamina);
				SetAddStat(index++,statUnit,PlayerAddStat.P_Spirits);
				SetAddStat(index++,statUnit,PlayerAddStat.P_Recovery);
			}
			else
			{
				SetAddStat(index++,statUnit,PlayerAddStat.B_LContact);
				SetAddStat(index++,statUnit,PlayerAddStat.B_RContact);
				SetAddStat(index++,statUnit,PlayerAddStat.B_Power);
				SetAddStat(index++,statUnit,PlayerAddStat.B_Eye);
				SetAddStat(index++,statUnit,PlayerAddStat.B_Speed);
				SetAddStat(index++,statUnit,PlayerAddStat.B_Defense);
				SetAddStat(index++,statUnit,PlayerAddStat.B_Throw);
			}
		}
		else
		{
			transformtype htype = (statUnit != null) ? transformtype.none : transformtype.buff;
			transform.localPosition = position[(int)htype];
			int index = 0;
			if(bPitcher)
			{
				SetBuffStat(index++,statUnit,PlayerAddStat.P_Control);
				SetBuffStat(index++,statUnit,PlayerAddStat.P_Movement);
				SetBuffStat(index++,statUnit,PlayerAddStat.P_Power);
				SetBuffStat(index++,statUnit,PlayerAddStat.P_Speed);
				SetBuffStat(index++,statUnit,PlayerAddStat.P_Stamina);
				SetBuffStat(index++,statUnit,PlayerAddStat.P_Spirits);
				SetBuffStat(index++,statUnit,PlayerAddStat.P_Recovery);
			}
			else
			{
				SetBuffStat(index++,statUnit,PlayerAddStat.B_LContact);
				SetBuffStat(index++,statUnit,PlayerAddStat.B_RContact);
				SetBuffStat(index++,statUnit,PlayerAddStat.B_Power);
				SetBuffStat(index++,statUnit,PlayerAddStat.B_Eye);
				SetBuffStat(index++,statUnit,PlayerAddStat.B_Speed);
				SetBuffStat(index++,statUnit,PlayerAddStat.B_Defense);
				SetBuffStat(index++,statUnit,PlayerAddStat.B_Throw);
			}
		}
	}

	void SetAddStat(int index, StatUnit statUnit ,PlayerAddStat statType)
	{
		UIUtil.SetActive(stateColor[index],true);
		UIUtil.SetActive(itemValue[index],true);
		int statVal = 0;
		if(statUnit != null)
		{
			statVal = statUnit.Get(statType);
		}
		int playerVal = (player != null) ? player.GetStat(statType): 0;
		// The sum is capped at the global status limit; for example, a bonus of 5 on a player stat
		// of 97 with a limit of 100 gives Min(102, 100) = 100.
		int Value = Mathf.Min(statVal + playerVal,(int)GameGlobal.Inst.maxStatusLimit);

		// Zero and positive bonuses get the red marker; a zero bonus shows "-" in both labels, and
		// a positive one shows "+N" and the capped sum.
		if (0 <= statVal)
		{
			UIUtil.SetColor(stateColor[index], new Color(150/255f,0,0,1));
			if(0 == statVal)
			{
				UIUtil.SetLabel(itemValue[index], "-");
				UIUtil.SetLabel(buffaddValue[index], "-");
			}
			else
			{
				UIUtil.SetLabel(itemValue[index], "+"+statVal);
				UIUtil.SetLabel(buffaddValue[index], System.Convert.ToString(Value));
			}
		}
		else
		{
			// A negative bonus gets the blue marker and its signed value, such as -3.
			UIUtil.SetColor(stateColor[index], new Color(0,113/255f,187/255f,1));			
			UIUtil.SetLabel(itemValue[index], statVal.ToString());
		}

	}

	/// <summary>
	/// As on the preview path, statUnit may be null here; the bonus is then treated as 0.
	/// </summary>
	void SetBuffStat(int index, StatUnit statUnit ,PlayerAddStat statType)
	{
		UIUtil.SetActive(stateColor[index],true);
		UIUtil.SetActive(itemValue[index],true);

		int statVal = (statUnit != null) ? statUnit.Get(statType) : 0;
		int playerVal = (player != null) ? player.GetStat(statType) : 0;
		int Value = Mathf.Min(statVal + playerVal,(int)GameGlobal.Inst.maxStatusLimit);

		if (0 <= statVal)
		{
			UIUtil.SetColor(stateColor[index], new Color(150/255f,0,0,1));
			// In this layout a zero bonus hides the marker and bonus label and shows "0" rather
			// than "-".
			if(0 == statVal)
			{
				UIUtil.SetActive(stateColor[index],false);
				UIUtil.SetActive(buffaddValue[index],false);
				UIUtil.SetLabel(itemValue[index], "0");
				UIUtil.SetLabel(buffaddValue[index], "-");
			}
			else
			{
				UIUtil.SetActive(stateColor[index],true);
				UIUtil.SetActive(buffaddValue[index],true);
				UIUtil.SetLabel(itemValue[index], "+"+statVal);
				UIUtil.SetLabel(buffaddValue[index], System.Convert.ToString(Value));
			}
		}
		else
		{
			// Negative bonuses keep both parts visible: blue marker, signed bonus and capped sum,
			// so -3 on a stat of 50 shows -3 and 47.
			UIUtil.SetActive(stateColor[index],true);
			UIUtil.SetActive(buffaddValue[index],true);
			UIUtil.SetColor(stateColor[index], new Color(0,113/255f,187/255f,1));			
			UIUtil.SetLabel(itemValue[index], statVal.ToString());
			UIUtil.SetLabel(buffaddValue[index],System.Convert.ToString(Value));
		}
	}




	/// <summary>
	/// Colors one row's marker by the sign of data.statValue and writes statValue plus the player's
	/// matching stat, uncapped; player must be non-null.
	/// </summary>
	void SetUI(int index,AddStatData data)
	{
		UIUtil.SetActive(stateColor[index],true);
		if (data.statValue >= 0)
		{
			UIUtil.SetColor(stateColor[index], new Color(150/255f,0,0,1));
			UIUtil.SetActive(buffaddValue[index],true);
			int Value = data.statValue + player.GetStat(ConvertTypeToStat(data.statType));
			UIUtil.SetLabel(buffaddValue[index], Value);
		}
		else
		{
			UIUtil.SetActive(buffaddValue[index],true);
			int Value = data.statValue + player.GetStat(ConvertTypeToStat(data.statType));
			UIUtil.SetLabel(buffaddValue[index], Value);
			UIUtil.SetColor(stateColor[index], new Color(0,113/255f,187/255f,1));
		}
		
	}
	/// <summary>
	/// Maps a bonus type to its row: pitcher and batter types share rows 0 to 6 in the order
	/// ApplyPlayer uses; unknown types log an error and fall back to row 0.
	/// </summary>
	int ConvertTypeToIndex(AddStatType type)
	{	
		switch( type )
		{
		case AddStatType.B_Contact:		
		case AddStatType.P_Control:		
			return 0;

		case AddStatType.P_Movement:	
			return 1;

		case AddStatType.B_Power:
		case AddStatType.P_Power:
			return 2;

		case AddStatType.B_BattingEye:
		case AddStatType.P_Speed:
			return 3;

		case AddStatType.C_Speed:
		case AddStatType.P_Stamina:
			return 4;

		case AddStatType.C_Defense:
		case AddStatType.P_Spirits:
			return 5;

		case AddStatType.C_Throw:
		case AddStatType.P_Recovery:
			return 6;

		default:
			Debug.LogErrorFormat( "[ConvertTypeToIndex]  type : {0}", type);
			break;
		}		
		return 0;
	}
	/// <summary>
	/// Converts a bonus type to the stat key read from the player; B_Contact maps only to
	/// B_LContact, and unknown types log an error and return B_LContact.
	/// </summary>
	PlayerAddStat ConvertTypeToStat(AddStatType type)
	{
		switch( type )
		{			
		case AddStatType.P_Control:			return PlayerAddStat.P_Control;	
		case AddStatType.P_Movement:		return PlayerAddStat.P_Movement;
		case AddStatType.P_Power:			return PlayerAddStat.P_Power;
		case AddStatType.P_Speed:			return PlayerAddStat.P_Speed;
		case AddStatType.P_Stamina:			return PlayerAddStat.P_Stamina;
		case AddStatType.P_Spirits:			return PlayerAddStat.P_Spirits;
		case AddStatType.P_Recovery:		return PlayerAddStat.P_Recovery;

		case AddStatType.B_Contact:			return PlayerAddStat.B_LContact;	
		case AddStatType.B_Power:			return PlayerAddStat.B_Power;
		case AddStatType.B_BattingEye:		return PlayerAddStat.B_Eye;
		case AddStatType.C_Speed:			return PlayerAddStat.B_Speed;
		case AddStatType.C_Defense:			return PlayerAddStat.B_Defense;
		case AddStatType.C_Throw:			return PlayerAddStat.B_Throw;

		default:
			Debug.LogErrorFormat( "[ConvertTypeToStat]  type : {0}", type);
			break;
		}

		return PlayerAddStat.B_LContact;
	}	
}
