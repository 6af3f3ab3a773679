/*
 * Holds one player's live match stats, derived from the player's base data, position, stamina and
 * table constants. Init must run first: it binds the player, creates the per-pitch-type entries
 * and loads the report-pitcher weights that the random pitch and course pickers draw from.
 * RefreshStatus then recomputes the stored values in a fixed order: position stat, scaled batting
 * and fielding stats, optional forced values from the game's stat override, running and defensive
 * timings, per-pitch stats and the overall rating. The getters only read the arrays this fills, so
 * their results stay as they were until the next RefreshStatus.
 */
using System;
using UnityEngine;

namespace Match 
{
	public class PlayerStatus
	{
		Player	player;

		// Status
		float[] statusValue;						// 야수의 기본 스탯 (DEF 구성 요소)
		/// <summary>
		/// One entry per PitchType slot, indexed by the enum value; the constructor leaves them
		/// null and Init creates them.
		/// </summary>
		PlayerPitchStat[] pitchValue;			// 투수의 투구 스탯 
		/// <summary>
		/// Filled from player-level pitch stats for the overall rating, and not replaced by the
		/// stat override in RefreshStatus.
		/// </summary>
		PlayerPitchStat pitchAverageValue;

		/// <summary>
		/// Per-slot pitch weights and per-course weights read by GetRandomPitchID and
		/// GetRandomPitchCourse; loaded in Init.
		/// </summary>
		PlayerReportPitcherData	reportPitcher;

		/// <summary>
		/// Overall rating from the last RefreshStatus; 0 until one has run.
		/// </summary>
		int overall;


		GameManager gameMgr { get { return Match.Instance.gameMgr; } }

		public PlayerStatus()
		{
			player = null;

			// Array sizes come from the enums' Max members, so every real enum value is a valid
			// index and Max itself serves as the "none" result in the lookups below.
			statusValue = new float[ (int)PlayerStatusType.Max ];
			pitchValue = new PlayerPitchStat[ (int)PitchType.Max ];
			pitchAverageValue = new PlayerPitchStat();
		}

		/// <summary>
		/// Must be called before RefreshStatus or any pitch getter. It recreates every pitch entry,
		/// so calling it again discards the previous pitch stats.
		/// </summary>
		public void Init( Player player )
		{
			this.player = player;

			int index;

			for( index = 0 ; index < pitchValue.Length ; index++ )
			{
				pitchValue[index] = new PlayerPitchStat();
			}

			// The report pitcher row is looked up by the ID held in the player's base data.
			reportPitcher = PlayerReportPitcherTBL.GetData( player.playerBase.playerData.reportPitcherID );
		}

		public void SetStatus( PlayerStatusType type, float fValue )
		{
			statusValue[ (int)type ] = fValue;
		}

		public float GetStatus( PlayerStatusType type )
		{
			return statusValue[ (int)type ];
		}

		public float GetStatusRatio( PlayerStatusType type )
		{
			return statusValue[ (int)type ];
		}

		/// <summary>
		/// PitchType.Max is treated as "no pitch" and yields 0 instead of indexing past the array.
		/// </summary>
		public int GetPitchID( PitchType type )
		{
			if( type == PitchType.Max )
				return 0;

			return pitchValue[ (int)type ].pitchID;
		}

		/// <summary>
		/// Linear search that returns the first slot whose ID matches, or PitchType.Max when none
		/// does.
		/// </summary>
		public PitchType GetPitchTypeByID( int pitchId )
		{
			int index;

			for( index = 0 ; index < pitchValue.Length ; index++ )
			{
				if( pitchValue[index].pitchID == pitchId )
					return (PitchType)index;
			}

			return PitchType.Max;
		}

		/// <summary>
		/// Slots with an ID of zero or less count as empty; returns the lowest-index filled slot,
		/// or PitchType.Max when all are empty.
		/// </summary>
		public PitchType GetFirstPitchType()
		{
			int index;

			for( index = 0 ; index < (int)PitchType.Max ; index++ )
			{
				if( pitchValue[index].pitchID > 0 )
					return (PitchType)index;
			}

			return PitchType.Max;
		}

		public PitchType GetRandomPitchType()
		{
			int id = GetRandomPitchID();

			return GetPitchTypeByID(id);
		}

		/// <summary>
		/// Same scan as GetFirstPitchType but returns the ID, with 0 when every slot is empty; this
		/// is the fallback of GetRandomPitchID.
		/// </summary>
		public int GetFirstPitchID()
		{
			int index;

			for( index = 0 ; index < (int)PitchType.Max ; index++ )
			{
				if( pitchValue[index].pitchID > 0 )
					return pitchValue[index].pitchID;
			}

			return 0;
		}

		/// <summary>
		/// Weighted pick among filled slots, each weighted by the report pitcher's pitchWeight at
		/// the same index; empty slots add no weight and are skipped during the walk. Example:
		/// filled slots weighted 30, 50 and 20 sum to 100; a roll of 65 fails 65 &lt; 30, drops to
		/// 35, then 35 &lt; 50 picks the second slot.
		/// </summary>
		public int GetRandomPitchID()
		{
			int index, weightSum = 0;

			for( index = 0 ; index < (int)PitchType.Max ; index++ )
			{
				if( pitchValue[index].pitchID > 0 )
					weightSum += reportPitcher.pitchWeight[index];
			}

			// Integer Random.Range excludes the upper bound, so the roll runs from 0 to
			// weightSum-1 and the walk lands on a slot whenever the weights are non-negative and
			// their sum is positive.
			int weightRandom = UnityEngine.Random.Range( 0, weightSum );

			for( index = 0 ; index < (int)PitchType.Max ; index++ )
			{
				if( pitchValue[index].pitchID > 0 )
				{
					if( weightRandom < reportPitcher.pitchWeight[index] )
					{
						return pitchValue[index].pitchID;
					}
					else
					{
						weightRandom -= reportPitcher.pitchWeight[index];
					}
				}
			}

			// Reached when the total weight is zero, for example when every filled slot has weight
			// 0; the first filled pitch is used.
			return GetFirstPitchID();
		}

		/// <summary>
		/// Same weighted walk as GetRandomPitchID, but over every PitchCourse value with no
		/// empty-slot filter; Center is the result when all course weights are zero.
		/// </summary>
		public PitchCourse GetRandomPitchCourse()
		{
			int index, weightSum = 0;

			for( index = 0 ; index < (int)PitchCourse.Max ; index++ )
			{
				weightSum += reportPitcher.courseWeight[index];
			}

			int weightRandom = UnityEngine.Random.Range( 0, weightSum );
			
			for( index = 0 ; index < (int)PitchCourse.Max ; index++ )
			{
				if( weightRandom < reportPitcher.courseWeight[index] )
				{
					return (PitchCourse)index;
				}
				else
				{
					weightRandom -= reportPitcher.courseWeight[index];
				}
			}

			return PitchCourse.Center;
		}

		/// <summary>
		/// Picks a random point inside one ninth of the strike zone: the course index is read as a
		/// 3-by-3 grid, with column = index % 3 from the left and row = index / 3 from the top, x
		/// centred on zero and y offset by the zone's yMin.
		/// </summary>
		public Vector2 GetRandomPitchPos()
		{
			float width = Utility.strikeZoneSize.width;
			float height = Utility.strikeZoneSize.height;
			float yStart = Utility.strikeZoneSize.yMin;
			
			PitchCourse course = GetRandomPitchCourse();

			int courseIndex = (int)course;
			
			float unitWidth = width / 3.0f;
			float unitHeight = height / 3.0f;
			
			float xStart = unitWidth * (courseIndex%3) - width * 0.5f;
			// yEnd holds the cell's lower edge and yStart2 its upper edge; row 0 lands in the top
			// third. Example: width 0.6, height 0.9, yMin 0.5 and index 5 give column 2 and row 1,
			// so x runs from 0.1 to 0.3 and y from 0.8 to 1.1.
			float yEnd = unitHeight * (2 - courseIndex/3) + yStart;

			float xEnd = xStart + unitWidth;
			float yStart2 = yEnd + unitHeight;
			
			// Float Random.Range includes both ends.
			return new Vector2( UnityEngine.Random.Range( xStart, xEnd ),
			                   UnityEngine.Random.Range( yEnd, yStart2 ) );
		}

		/// <summary>
		/// Returns the stored entry itself, so a caller that changes it changes this player's
		/// stats; logs an error and returns null when no slot has the ID.
		/// </summary>
		public PlayerPitchStat GetPitch( int pitchID )
		{
			for( int index = 0 ; index < (int)PitchType.Max ; index++ )
			{
				if( pitchValue[index].pitchID == pitchID )
				{
					return pitchValue[index];
				}
			}

			Debug.LogError( "Not Exist Pitch : " + pitchID );

			return null;
		}

		/// <summary>
		/// Direct slot access; Max maps to null.
		/// </summary>
		public PlayerPitchStat GetPitch( PitchType type )
		{
			if( type == PitchType.Max )
				return null;

			return pitchValue[ (int)type ];
		}

		/// <summary>
		/// Returns 0 both when the pitch ID is unknown (after GetPitch has logged) and for any stat
		/// type the switch does not list.
		/// </summary>
		public float GetPitchStat( int pitchID, PlayerStatPitcherPitch type )
		{
			PlayerPitchStat pitchStat = GetPitch(pitchID);
			
			if( pitchStat != null )
			{
				switch( type )
				{
				case PlayerStatPitcherPitch.Control: return pitchStat.control;
				case PlayerStatPitcherPitch.Movement: return pitchStat.move;
				case PlayerStatPitcherPitch.Power: return pitchStat.power;
				case PlayerStatPitcherPitch.Speed: return pitchStat.speed;
				}
			}

			return 0.0f;
		}

		/// <summary>
		/// Chooses the infield or the outfield reaction time from the player's current placement;
		/// both are set by RefreshStatus.
		/// </summary>
		public float GetReactionTime()
		{
			if( player.IsInFielder() )
				return GetStatus( PlayerStatusType.D_ReactionTime );
			else
				return GetStatus( PlayerStatusType.D_ReactionTimeOutField );
		}

		/// <summary>
		/// Clamps to the global minimum and maximum status limits; values equal to a limit pass
		/// through unchanged.
		/// </summary>
		private float LimitStatus( float fValue )
		{
			if( fValue < Singleton<GameGlobal>.Inst.minStatusLimit )
				return Singleton<GameGlobal>.Inst.minStatusLimit;
			else if( fValue > Singleton<GameGlobal>.Inst.maxStatusLimit )
				return Singleton<GameGlobal>.Inst.maxStatusLimit;
			
			return fValue;
		}

		/// <summary>
		/// Scales a base stat and clamps it. Example: base 80 with multiplier 0.9 gives 72, which
		/// is then limited to the global range.
		/// </summary>
		public float CalcBaseStatus( float ori, float mult )
		{
			float calcStatus = ori * mult;
			
			return LimitStatus( calcStatus );
		}

		/// <summary>
		/// Maps a stamina fraction to one of five configured multipliers using strict thresholds of
		/// 0.8, 0.6, 0.4 and 0.2. Everything at or below 0.2, including 0 and negatives, takes the
		/// fifth, and exactly 0.8 falls to the second.
		/// </summary>
		public float FindStaminaDecRate( float fStaminaRate )
		{
			// 스태미너가 0.8 보다 높은 경우
			if( fStaminaRate > 0.8f )
				return GameConfigTBL.GetData( GameConfigType.StaminaEffect1st );
			
			// 스태미너가 0.6 보다 높은 경우
			if( fStaminaRate > 0.6f )
				return GameConfigTBL.GetData( GameConfigType.StaminaEffect2nd );
			
			// 스태미너가 0.4 보다 높은 경우
			if( fStaminaRate > 0.4f )
				return GameConfigTBL.GetData( GameConfigType.StaminaEffect3rd );

			// 스태미너가 0.2보다 높은 경우
			if( fStaminaRate > 0.2f )
				return GameConfigTBL.GetData( GameConfigType.StaminaEffect4th );

			// 스태미너가 0보다 높은 경우
			return GameConfigTBL.GetData( GameConfigType.StaminaEffect5th );
		}

		/// <summary>
		/// A penalty applies only when the position stat exactly equals the table's PositionStat
		/// marker, compared as floats. The table value is a percentage, so 20 gives a 0.8
		/// multiplier; any other position stat gives 1.
		/// </summary>
		public float GetPositionPenalty( PositionPenaltyType type )
		{
			if( GetStatus( PlayerStatusType.D_Position ) == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat) )
			{
				return ( 1.0f - PlayerDefinePositionPenaltyTBL.GetData( type ) * 0.01f);
			}

			return 1f;
		}

		/// <summary>
		/// Recomputes the derived stats from base data. The position stat is set first because the
		/// stamina, position and penalty multipliers depend on it, and C_Speed, C_Throw and
		/// C_Defense are set before the running and defensive timings that read them.
		/// </summary>
		public void RefreshStatus()
		{
			SetStatus( PlayerStatusType.D_Position, player.playerBase.GetPositionStat( player.position ) );

			// On the marked position the table may force the player's condition; a
			// Condition_Penalty of -1 or lower leaves the condition unchanged.
			if( GetStatus( PlayerStatusType.D_Position ) == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat) )
			{
                if (-1f < PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty))
                    player.playerBase.condition = (ConditionState)PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.Condition_Penalty);
			}

			float calcStatus;
			float staminaEffect = FindStaminaDecRate( player.StaminaRate );
			// Example: a stamina multiplier of 1.0 and a position stat of 90 give a positionEffect
			// of 0.9, which scales spirit and every pitch stat.
			float positionEffect = staminaEffect * GetStatus( PlayerStatusType.D_Position ) * 0.01f;

			// Stamina is stored unscaled and unclamped.
			calcStatus = player.playerBase.GetStat( PlayerAddStat.P_Stamina );
			SetStatus( PlayerStatusType.P_Stamina, calcStatus );
			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.P_Spirits ), positionEffect );
			SetStatus( PlayerStatusType.P_Spirit, calcStatus );
			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.P_Recovery ), staminaEffect );
			SetStatus( PlayerStatusType.P_Recovery, calcStatus );
			
			// Batting, speed and throw stats use only the position penalty multiplier, not
			// stamina.
			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.B_RContact ), GetPositionPenalty( PositionPenaltyType.Rcontact_Penalty ));
			SetStatus( PlayerStatusType.B_ContactR, calcStatus );
			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.B_LContact ), GetPositionPenalty( PositionPenaltyType.Lcontact_Penalty ));
			SetStatus( PlayerStatusType.B_ContactL, calcStatus );
			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.B_Power ), GetPositionPenalty( PositionPenaltyType.Power_Penalty ));
			SetStatus( PlayerStatusType.B_Power, calcStatus );
			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.B_Eye ), GetPositionPenalty( PositionPenaltyType.Eye_Penalty ));
			SetStatus( PlayerStatusType.B_BattingEye, calcStatus );

			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.B_Speed ), GetPositionPenalty( PositionPenaltyType.Speed_Penalty ));
			SetStatus( PlayerStatusType.C_Speed, calcStatus );
			calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.B_Throw ), GetPositionPenalty( PositionPenaltyType.Throw_Penalty ));
			SetStatus( PlayerStatusType.C_Throw, calcStatus );
			// On the marked position, defense drops to the global minimum instead of being scaled.
			if( GetStatus( PlayerStatusType.D_Position ) == PlayerDefinePositionPenaltyTBL.GetData(PositionPenaltyType.PositionStat) ) {
				SetStatus( PlayerStatusType.C_Defense, Singleton<GameGlobal>.Inst.minStatusLimit);
			}else{
				calcStatus = CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.B_Defense ), staminaEffect );
				SetStatus( PlayerStatusType.C_Defense, calcStatus );
			}


			// When the game's stat override is on for this player's side, forced values replace
			// the stats computed above, and they are stored without LimitStatus. P_Stamina is
			// reassigned from the base stat, and the third argument passed to GetStat is true for
			// the away side.
			if( ( player.isHomeTeam && gameMgr.gameForce.statForce.isHomeAdjust ) ||
			   ( !player.isHomeTeam && gameMgr.gameForce.statForce.isAwayAdjust ) )
			{
				calcStatus = player.playerBase.GetStat( PlayerAddStat.P_Stamina );
				SetStatus( PlayerStatusType.P_Stamina, calcStatus );
				SetStatus( PlayerStatusType.P_Spirit, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.P_Spirits, !player.isHomeTeam ) );
				SetStatus( PlayerStatusType.P_Recovery, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.P_Recovery, !player.isHomeTeam ) );
				
				SetStatus( PlayerStatusType.B_ContactR, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.B_RContact, !player.isHomeTeam ) );
				SetStatus( PlayerStatusType.B_ContactL, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.B_LContact, !player.isHomeTeam ) );
				SetStatus( PlayerStatusType.B_Power, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.B_Power, !player.isHomeTeam ) );
				SetStatus( PlayerStatusType.B_BattingEye, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.B_Eye, !player.isHomeTeam ) );
				
				SetStatus( PlayerStatusType.C_Speed, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.B_Speed, !player.isHomeTeam ) );
				SetStatus( PlayerStatusType.C_Throw, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.B_Throw, !player.isHomeTeam ) );
				SetStatus( PlayerStatusType.C_Defense, 
				          gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.B_Defense, !player.isHomeTeam ) );
			}

			// The running values are derived after the override, so they follow the final C_Speed.
			float value = 100.0f;

			// 기본 달리기 속도
			value = Utility.CalcStatus( AIRunnerConstTBL.GetData(AIRunnerConstType.BestBaseRun100MeterTime),
			                           AIRunnerConstTBL.GetData(AIRunnerConstType.WorstBaseRun100MeterTime), 
			                           GetStatus( PlayerStatusType.C_Speed ) );
			SetStatus( PlayerStatusType.R_SpeedTime, value );
			
			// 다음 베이스로의 진루 여부를 결정한다.
			value = Utility.CalcStatus( AIRunnerConstTBL.GetData(AIRunnerConstType.BestNextBaseRunJudgmentRange),
			                           AIRunnerConstTBL.GetData(AIRunnerConstType.WorstNextBaseRunJudgmentRange), 
			                           GetStatus( PlayerStatusType.C_Speed ) );
			SetStatus( PlayerStatusType.R_NextBaserunningDistance, value );
			
			// Defense is scaled by the position stat as a percentage and clamped, so defense 70 at
			// position stat 80 gives 56; only the regular-fielder branch below uses it.
			float modifiedDefense = CalcBaseStatus( GetStatus( PlayerStatusType.C_Defense ), GetStatus( PlayerStatusType.D_Position ) * 0.01f );
			
			// 모든 선수의 기본 키
			SetStatus( PlayerStatusType.D_Height, 1.8f );
			
			// The defensive timings take one of three paths. A negative position stat uses fixed
			// constants for reaction time and throw limit, a pitcher role uses table-defined
			// speed, defense and throw stats in place of the player's own, and every other player
			// uses its own C_Speed, C_Throw and modifiedDefense.
			float best;
			float worst;
			
			// 백업?
			if( GetStatus( PlayerStatusType.D_Position ) < 0.0f )
			{
				// 이동 속도
				value = Utility.CalcStatus( AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time),
				                           AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time), 
				                           GetStatus( PlayerStatusType.C_Speed ) );
				// Here the run time is divided by a fixed offset, while the other branches divide
				// it by an offset derived from defense.
				SetStatus( PlayerStatusType.D_MoveSpeedTime, value / AIDefenseConstTBL.GetData( AIDefenseConstantsType.Non_Run_Offset ) );
				
				// 판단 시간
				SetStatus( PlayerStatusType.D_ReactionTime, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Reaction_Time_Infielder) );
				SetStatus( PlayerStatusType.D_ReactionTimeOutField, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Reaction_Time_Outfielder) );
				
				// 직접 송구 한계 거리
				SetStatus( PlayerStatusType.D_DirectThrowLimit, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Direct_Throw_Limit) );
				
				// 송구 속도
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Best_Speed);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Worst_Speed);
				SetStatus( PlayerStatusType.D_ThrowPower, Utility.CalcStatus( best, worst, GetStatus( PlayerStatusType.C_Throw ) ) );
			}
			// 투수 포지션
			else if( player.playerRole == E_PLAYER_POSITION.ePP_P )
			{
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_Offset);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_Offset);

				float fSpeed = AIDefenseConstTBL.GetData(AIDefenseConstantsType.PITCHER_SPEED_STAT);
				float fDefense = AIDefenseConstTBL.GetData(AIDefenseConstantsType.PITCHER_DEFENSE_STAT);
				float fThrow = AIDefenseConstTBL.GetData(AIDefenseConstantsType.PITCHER_THROW_STAT);

				// 이동 속도
				value = Utility.CalcStatus( AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time),
				                           AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time), fSpeed );
				// Move time is the 100-metre run time divided by a run offset that
				// Utility.CalcStatus derives from the defense stat.
				SetStatus( PlayerStatusType.D_MoveSpeedTime, value / Utility.CalcStatus( best, worst, fDefense ) );
				
				// 판단 시간
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Infielder);
				// Each reaction bound is the defense table value multiplied by the matching global
				// constant.
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Infielder);
				SetStatus( PlayerStatusType.D_ReactionTime, Utility.CalcStatus( best, worst, fDefense ) );
				
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Outfielder);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Outfielder);
				SetStatus( PlayerStatusType.D_ReactionTimeOutField, Utility.CalcStatus( best, worst, fDefense ) );
				
				// 직접 송구 한계 거리
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Direct_Throw_Limit);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Direct_Throw_Limit);
				SetStatus( PlayerStatusType.D_DirectThrowLimit, Utility.CalcStatus( best, worst, fThrow ) );
				
				// 송구 속도
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Best_Speed);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Worst_Speed);
				SetStatus( PlayerStatusType.D_ThrowPower, Utility.CalcStatus( best, worst, fThrow ) );
			}
			// 기본 수비력 강화
			// 상/하한 오프셋은 기본만 변경하는 것으로 한다.
			else
			{
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_Offset);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_Offset);

				// 이동 속도
				value = Utility.CalcStatus( AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time),
				                           AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time), GetStatus( PlayerStatusType.C_Speed ) );
				// Same formula as the pitcher branch, using the player's own speed and
				// modifiedDefense.
				SetStatus( PlayerStatusType.D_MoveSpeedTime, value / Utility.CalcStatus( best, worst, modifiedDefense ) );
	
				// 판단 시간
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Infielder);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Infielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Infielder);
				SetStatus( PlayerStatusType.D_ReactionTime, Utility.CalcStatus( best, worst, modifiedDefense ) );
	
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Best_Reaction_Time_Outfielder);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Reaction_Time_Outfielder) * GlobalConstTBL.GetValue(GlobalConstType.Worst_Reaction_Time_Outfielder);
				SetStatus( PlayerStatusType.D_ReactionTimeOutField, Utility.CalcStatus( best, worst, modifiedDefense ) );

				// 직접 송구 한계 거리
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Direct_Throw_Limit);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Direct_Throw_Limit);
				SetStatus( PlayerStatusType.D_DirectThrowLimit, Utility.CalcStatus( best, worst, GetStatus( PlayerStatusType.C_Throw ) ) );
				
				// 송구 속도
				best = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Best_Speed);
				worst = AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Worst_Speed);
				SetStatus( PlayerStatusType.D_ThrowPower, Utility.CalcStatus( best, worst, GetStatus( PlayerStatusType.C_Throw ) ) );
			}

			// Each slot gets its ID and four stats from base data, scaled by positionEffect and
			// cast to int, which truncates. Under the stat override every slot gets the same
			// player-level forced values, and D_Position is overwritten only here, after the
			// defensive timings above were computed from the earlier value.
			for( int i = 0 ; i < (int)PitchType.Max ; i++ )
			{
				pitchValue[i].pitchID = player.playerBase.GetPitchID( (PitchType)i );
				pitchValue[i].control = (int)CalcBaseStatus( player.playerBase.GetPitchStat( (PitchType)i, PlayerAddStat.P_Control ), positionEffect );
				pitchValue[i].move = (int)CalcBaseStatus( player.playerBase.GetPitchStat( (PitchType)i, PlayerAddStat.P_Movement ), positionEffect );
				pitchValue[i].power = (int)CalcBaseStatus( player.playerBase.GetPitchStat( (PitchType)i, PlayerAddStat.P_Power ), positionEffect );
				pitchValue[i].speed = (int)CalcBaseStatus( player.playerBase.GetPitchStat( (PitchType)i, PlayerAddStat.P_Speed ), positionEffect );

				if( ( player.isHomeTeam && gameMgr.gameForce.statForce.isHomeAdjust ) ||
				   ( !player.isHomeTeam && gameMgr.gameForce.statForce.isAwayAdjust ) )
				{
					pitchValue[i].control = (int)gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.P_Control, !player.isHomeTeam );
					pitchValue[i].move = (int)gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.P_Movement, !player.isHomeTeam );
					pitchValue[i].power = (int)gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.P_Power, !player.isHomeTeam );
					pitchValue[i].speed = (int)gameMgr.gameForce.statForce.GetStat( player.playerID, PlayerAddStat.P_Speed, !player.isHomeTeam );
					SetStatus( PlayerStatusType.D_Position, gameMgr.gameForce.statForce.GetPosition( player.playerID, (int)player.position, !player.isHomeTeam ) );
				}
			}

			// The averages use player-level stats scaled by positionEffect, and the override
			// leaves them alone.
			pitchAverageValue.control = (int)CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.P_Control ), positionEffect );
			pitchAverageValue.move = (int)CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.P_Movement ), positionEffect );
			pitchAverageValue.power = (int)CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.P_Power ), positionEffect );
			pitchAverageValue.speed = (int)CalcBaseStatus( player.playerBase.GetStat( PlayerAddStat.P_Speed ), positionEffect );

			// Overall averages seven rounded values. Players whose main position is a pitching one
			// use recovery, spirit, stamina and the four pitch averages; everyone else uses the
			// batting and fielding stats.
			int totalValue = 0;

			if( player.playerBase.mainPosition == PlayerPosition.P || 
			   player.playerBase.mainPosition == PlayerPosition.SP ||
			   player.playerBase.mainPosition == PlayerPosition.RP ||
			   player.playerBase.mainPosition == PlayerPosition.CP )
			{
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.P_Recovery ) );
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.P_Spirit ) );
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.P_Stamina ) );
				
				totalValue += Mathf.RoundToInt( GetPitchPowerAVG() );
				totalValue += Mathf.RoundToInt( GetPitchMoveAVG() );
				totalValue += Mathf.RoundToInt( GetPitchControlAVG() );
				totalValue += Mathf.RoundToInt( GetPitchSpeedAVG() );
			}
			else
			{
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.B_ContactL ) );
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.B_ContactR ) );
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.B_Power ) );
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.B_BattingEye ) );
				
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.C_Speed ) );
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.C_Defense ) );
				totalValue += Mathf.RoundToInt( GetStatus( PlayerStatusType.C_Throw ) );
			}

			// Integer division truncates before clamping. Example: a total of 503 gives 71, which
			// LimitStatus and rounding keep as 71 when it is inside the limits.
			overall = Mathf.RoundToInt( LimitStatus( totalValue / 7 ) );
		}
	
		public float GetPitchControlAVG()
		{
			return pitchAverageValue.control;
		}

		public float GetPitchMoveAVG()
		{
			return pitchAverageValue.move;
		}

		public float GetPitchPowerAVG()
		{
			return pitchAverageValue.power;
		}

		public float GetPitchSpeedAVG()
		{
			return pitchAverageValue.speed;
		}

		/// <summary>
		/// Rescales both contact stats from their base values by a percentage and clamps them,
		/// overwriting what RefreshStatus set; other stats and overall are untouched, and the next
		/// RefreshStatus replaces these values. Example: base contact 80 with probability 50 gives
		/// 40.
		/// </summary>
		public void SetHomerunDerbyStatProbability( float probability )
		{
			SetStatus( PlayerStatusType.B_ContactR, LimitStatus( player.playerBase.GetStat( PlayerAddStat.B_RContact ) * probability * 0.01f ) );
			SetStatus( PlayerStatusType.B_ContactL, LimitStatus( player.playerBase.GetStat( PlayerAddStat.B_LContact ) * probability * 0.01f ) );
		}

		public int GetRealOverall()
		{
			return overall;
		}
	}
}
