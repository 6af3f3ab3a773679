/*
 * Renders one row of a player record list for either a pitcher or a batter record. Apply casts the
 * record to the matching type, renames the GameObject, and fills player info, team info and the
 * record columns. It finally sets an alternating or highlighted background.
 */
using UnityEngine;
using Unit;

public class PlayerRecordListItemUI : UIBase
{
	//==========================================================
	//------------------------
	[SerializeField]	protected	UILabel		label_Idx;
	[SerializeField]	protected	UISprite	sprite_RecordBG;
	[SerializeField]	protected	PlayerBaseUI		uiPlayer;
	[SerializeField]	protected	PlayerRecordUI		uiRecord;



	//==========================================================
	public	void	Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
	{

		if(isPitcher)
		{
			PitcherRecord	pitcherRecord	= record as PitcherRecord;
			if(null != pitcherRecord && null != uiRecord)
			{
				// Pitchers are named by index, so index 7 gives P[000.007]; batters use lineup and
				// order, so lineup 2, order 3 gives B[002.03].
				name	= string.Format("P[000.{0:000}]", index);

				// Passing order 1 makes SetPlayerInfo show the row number.
				SetPlayerInfo(pitcherRecord.playerUID, index, 1, pitcherRecord.position, pitcherRecord.enchant, pitcherRecord.breakValue);
				SetTeamInfo(pitcherRecord.teamID);

				if(null != uiRecord)
				{
					uiRecord.Apply(pitcherRecord);
				}
			}
		}
		else
		{
			BatterRecord	batterRecord	= record as BatterRecord;
			if(batterRecord != null )
			{
				name	= string.Format("B[{0:000}.{1:00}]", batterRecord.lineup, batterRecord.order);

				SetPlayerInfo(batterRecord.playerUID, index, batterRecord.order, batterRecord.position, batterRecord.enchant, batterRecord.breakValue);
				SetTeamInfo(batterRecord.teamID);
				if(null != uiRecord)
				{
					uiRecord.Apply(batterRecord);
				}
			}
		}

		// Runs even when the record does not cast to the expected type.
		SetBG(index, isMyTeamMark);
	}

	public	void	SetRecordType(int index,UnitEnum.PlayerRecord recType)
	{
		uiRecord.SetType(index,recType);
	}


	protected	void	SetPlayerInfo(int pID, int no, int order, int position,  int enchant, byte breakValue )
	{
		// Order 0 or 1 shows the row number; higher orders show "-".
		UIUtil.SetLabel(label_Idx, 1 < order ? "-" : no.ToString());

		PlayerBase		pBase	= PlayerFactory.BuildNewCard(pID, enchant, breakValue, 0);
		if(pBase != null && null != uiPlayer)
		{
			uiPlayer.SetPlayerName(pBase.name);
			uiPlayer.SetPlayerYear(pBase);

			uiPlayer.SetPlayerPosition((PlayerPosition)position,false);
			uiPlayer.SetPlayerEnchantEx(pBase, UnitEnum.CardKind.FrontCard);
		}
	}

	protected	void	SetTeamInfo(int tID )
	{
		if( null != uiPlayer)
		{
			uiPlayer.SetTeamNameFromTeamID(tID, UnitEnum.Language.English, UnitEnum.Length.Short);
		}
	}

	protected	void	SetBG(int slotNo, bool isUserTeamMark)
	{
		if( isUserTeamMark)
		{
			UIUtil.SetSprite(sprite_RecordBG, "SLT_003");
		}
		else
		{
			// Even slots use SLT_002 and odd slots SLT_001; a user team mark overrides both with
			// SLT_003.
			UIUtil.SetSprite(sprite_RecordBG, 0 == slotNo % 2 ? "SLT_002" : "SLT_001");
		}
	}
}
