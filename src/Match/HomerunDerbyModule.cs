/*
 * Runs a timed homerun derby in which the user bats against an AI pitcher while an AI opponent's
 * homeruns are credited on a schedule. The base module drives the state hooks: MatchInfo loads the
 * round and clocks, PitchAndSteal sets up each pitch or ends the round, ThrowStart and Throw build
 * the ball path, Hit or ThrowEnd scores the swing and adjusts concentration, and TurnEnd decides
 * when the next pitch starts. The remaining time and concentration live in the shared derby data,
 * so every change here persists there. OnUpdate runs both clocks, and isCalcTime pauses the user
 * clock during info screens and homerun replays.
 */
namespace Match
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class HomerunDerbyModule : SinglePlayModule
	{
		/// <summary>
		/// Records which fields a homerun has gone to; cycling holds only after left, center and
		/// right have each been set.
		/// </summary>
		public class HomerunDir
		{
			public bool left, center, right;

			public HomerunDir()
			{
			}

			public bool cycling
			{
				get { return this.left && this.center && this.right; }
			}

			public void Reset()
			{
				this.left = false;
				this.center = false;
				this.right = false;
			}
		}

		/// <summary>
		/// Holds the point components for one swing.
		/// </summary>
		public class HR_POINT
		{
			public int hitPoint;
			public int homerunPoint;
			public int distancePoint;
			public int comboPoint;
			public int objectPoint;
			public int cyclingPoint;
			public int aimHomerunPoint;
			/// <summary>
			/// Multiplies the whole sum; a new instance starts at 0, so totalPoint stays 0 until
			/// Reset sets it to 1.
			/// </summary>
			public int burningMult;

			public HR_POINT()
			{
			}

			/// <summary>
			/// Sums every component and then applies the multiplier, e.g. hit 10 plus homerun 20
			/// with multiplier 2 gives 60.
			/// </summary>
			public int totalPoint
			{
				get { return (this.hitPoint + this.homerunPoint + this.distancePoint + this.comboPoint + this.objectPoint + this.cyclingPoint + this.aimHomerunPoint) * this.burningMult; }
			}

			public void Reset()
			{
				this.hitPoint = 0;
				this.homerunPoint = 0;
				this.distancePoint = 0;
				this.comboPoint = 0;
				this.objectPoint = 0;
				this.cyclingPoint = 0;
				this.aimHomerunPoint = 0;
				this.burningMult = 1;
			}
		}

		/// <summary>
		/// Backed by the shared derby info, so the countdown written here is the same value other
		/// systems read.
		/// </summary>
		protected float remainTime
		{
			get { return this.Instance.dataMgr.hrDerby.info.playTime; }
			set { this.Instance.dataMgr.hrDerby.info.playTime = value; }
		}

		/// <summary>
		/// Also lives in the shared derby info; swings lower it, taken pitches raise it, and each
		/// PitchAndSteal clamps it to zero through Focus_Max.
		/// </summary>
		protected int concentrate						// 집중력
		{
			get { return this.Instance.dataMgr.hrDerby.info.concentrate; }
			set { this.Instance.dataMgr.hrDerby.info.concentrate = value; }
		}

		/// <summary>
		/// Seconds of user clock between pitches; nextThrowTime is the remainTime value at which
		/// TurnEnd releases the next pitch.
		/// </summary>
		protected float throwTime = 3f;					// 보내기 시간
		protected float nextThrowTime;					// 다음 보내기 시간
		protected float hrBonusTime = 2.0f;				// 홈런시의 보너스 시간
		protected float aiRemainTime { get; set; }		// AI 타자의 경기 시간  
		protected bool isCalcTime = true;				// 시간계산을 하는지를 체크
		protected float hrBonusDistance = 130f;			// 보너스타임이 적용되는 거리
		/// <summary>
		/// -1 means no combo buff; MatchInfo sets it from a combo buff, and a non-homerun turn
		/// without a shield clears it.
		/// </summary>
		protected int hrCombo = -1;
		protected bool isCyclingHomerun;
		public HR_POINT hrPoint;
		protected HomerunDir hrDir;

		protected HRDerby hrDerby { get { return this.Instance.dataMgr.hrDerby; } }
		public HRDerbyRound hrRound { get; protected set; }
		public HRDerbyPlayerEx userPlayer { get { return this.hrRound == null ? null : this.hrRound.GetUserPlayer(); } }
		public HRDerbyPlayerEx aiPlayer { get { return this.hrRound == null ? null : this.hrRound.GetAIPlayer(); } }

		/// <summary>
		/// Table values replace the field defaults for bonus time and bonus distance before
		/// anything reads them.
		/// </summary>
		public override bool Initialize()
		{
			this.hrBonusTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime);
			this.hrBonusDistance = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.BonusTime_Distance);

			// The user always bats as the away team against the AI home side.
			this.gameMgr.awayTeam.controlType = ControlType.Player;
			this.gameMgr.homeTeam.controlType = ControlType.AI;

			// Only a fresh start (the match-start state the loader sets) moves to MatchInfo; any
			// other state is kept.
			if( this.gameMgr.GetGameState() == StateType.MatchStart ) this.gameMgr.SetGameState( StateType.MatchInfo );

			this.hrPoint = new HR_POINT();
			this.hrDir = new HomerunDir();

			// The throw distance must be set before CreatePlayer, because PitchAndSteal later
			// places the pitcher at ballMgr.throwDistance.
			this.ballMgr.SetThrowDistance( 14f );
			this.CreatePlayer();

			this.gameCamera.SetLock( false );
			this.gameCamera.ActiveWatchCamera( CameraType.Pitcher_View_01 );

			return true;
		}

		public override void Destroy()
		{
		}

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.HomerunDerby;
		}

		public override void OnUpdate( StateType state )
		{
			// Only states whose numeric value exceeds 8 run the clocks; the base update still runs
			// in every state.
			if( 8 < ( int ) state )
			{
				if( this.isCalcTime )
				{
					// Dividing by timeScale turns scaled frame time back into real seconds, so
					// slow motion does not slow the countdown.
					this.remainTime -= ( Time.deltaTime / Time.timeScale );
					this.aiRemainTime -= ( Time.deltaTime / Time.timeScale );

					this.hrDerby.hrInfo.UpdateBurning();

					if( (this.aiPlayer != null) && (this.hrRound != null) && (this.aiPlayer.totalCount < this.aiPlayer.simulCount) )
					{
						float playTime = this.hrDerby.info.isDrawRound ? SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime_Rematch) : SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);
						// Spreads the AI's simulated homeruns over the round. Example: playTime 60
						// and simulCount 5 give a step of 10, so with totalCount 0 the first
						// homerun lands once aiRemainTime falls below 50, and each rise in
						// totalCount lowers the threshold by another 10.
						if( this.aiRemainTime < ((playTime / (this.aiPlayer.simulCount + 1)) * (this.aiPlayer.simulCount - this.aiPlayer.totalCount)) )		// aiRemainTime에 따라 점수가 다르게 계산되도록했음
						{
							this.aiPlayer.AddHomerun( 1, 0f, 0, 0 );
							// The first flag tells the server whether the AI is the home player of
							// this round.
							GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT( this.aiPlayer == this.hrRound.homePlayer, ( int ) this.remainTime, this.concentrate, this.aiPlayer.maxDistance, 1 );
						}
					}
				}
				else
				{
					// While the user clock is paused, the AI clock still advances at one fifth of
					// real speed.
					this.aiRemainTime -= ( Time.deltaTime / Time.timeScale * 0.2f );
				}
			}
			base.OnUpdate( state );
		}

		protected override void OnEnterWait()
		{
			// An ending derby exits the match; otherwise the AI homerun count is simulated before
			// the server is told the match starts.
			if( this.hrDerby.info.isEnding )
			{
				this.gameMgr.SetGameState( StateType.GameExit );
			}
			else
			{
				this.CalcAISimul();
				GameKeeper.OnSend_R_SEASON_HRDERBY_MATCHSTART();
			}
		}

		protected override void OnUpdateWait()
		{
		}

		protected override void OnExitWait()
		{
		}

		protected override void OnEnterMatchInfo()
		{
			this.hrDerby.AdjustAIPlayer( this.gameMgr, this.hrDerby.roundNumber );
			this.gameInterface.RefreshPlayerStatus();
			this.gameSound.PlaySound( EffectSoundType.CrowdIdle );

			// 자기 라운드의 경기시간 정보를 가져옴
			if( this.hrDerby != null )
			{
				this.hrRound = this.hrDerby.GetPlayerRound();
				// A round that is not in play sends the module to Wait, where it either exits or
				// requests a match start.
				if( !this.hrRound.isPlaying )
				{
					this.gameMgr.SetGameState( StateType.Wait );
				}
				else
				{
					// Both clocks start from the user's stored remaining time, and the first pitch
					// is due one throwTime later.
					this.aiRemainTime = this.remainTime = this.userPlayer.remainTime;
					this.nextThrowTime = this.remainTime - this.throwTime;
					this.concentrate = this.userPlayer.concentrate;
				}

				// 콤보 보너스가 있는 경우 콤보의 수치를 가져옴				
				if( this.hrDerby.hrInfo != null && 0 < this.hrDerby.hrInfo.buffs.Count )
				{
					// If several combo buffs are present, the last one in the list sets hrCombo.
					foreach( HomerunBuffItemData itemData in this.hrDerby.hrInfo.buffs )
					{
						if( itemData.buffID == ( int ) ItemManagement.ITEM_TAG.HOMERUN_DERBY_BUFF_COMBO )
						{
							this.hrCombo = itemData.buffEffect;
						}
					}
				}
			}

			// Clocks stay paused on the info screen until OnExitMatchInfo turns them back on.
			this.isCalcTime = false;
		}

		protected override void OnUpdateMatchInfo()
		{
		}

		protected override void OnExitMatchInfo()
		{
			this.isCalcTime = true;
			this.gameInterface.OnReset();
		}

		protected override void OnEnterPitchAndSteal()
		{
			this.isCalcTime = true;
			this.gameCamera.ActiveBatterCamera( attackTeam.curBatter.isLeftHand );
			this.gameCamera.camera.nearClipPlane = 2f;

			this.ballMgr.Reset();
			this.gameInterface.OnReset();
			this.playerMgr.ActiveSetItemEffect( false, ignoreSecret: true, ignoreLevel: true );

			this.ballMgr.CatchTheBall( defenseTeam.pitcher.playerThrowHand );

			// Concentration can drift below zero or above the maximum through the swing and take
			// adjustments, so it is clamped here before use.
			if( this.concentrate < 0 ) this.concentrate = 0;
			else if( this.concentrate > SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.Focus_Max ) ) this.concentrate = SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.Focus_Max );

			int startValue = 100;
			// Picks the first band ceiling (20, 30, … 100) that the concentration does not exceed
			// and subtracts the table define numbered 15 - i. Example: concentration 35 fails 20
			// and 30 and matches 40 at i = 2, so define 13 is subtracted from 100. Above 100
			// nothing is subtracted and the value stays 100.
			for( int i = 0; i < 9; ++i )
			{
				if( this.concentrate <= 20 + ( i * 10 ) )
				{
					startValue -= SeasonHomerunDefineTBL.GetData( ( SeasonHomerunDefine ) ( 15 - i ) );
					break;
				}
			}
			this.attackTeam.curBatter.playerStatus.SetHomerunDerbyStatProbability(startValue);

			// With time left the next pitch starts; otherwise the other rounds are simulated, this
			// round is finished and the match end is sent.
			if( 0f < this.remainTime )
			{
				defenseTeam.pitcher.SetPosition( new Vector3( -0.30f, 0f, ballMgr.throwDistance ), true, false );
				this.gameInfo.ResetResult();
				this.gameMgr.SetGameState( StateType.ThrowWait );
			}
			else
			{
				this.CalcOtherAISimul();
				this.hrDerby.rounds.RoundFinish( this.hrDerby.roundNumber );
				GameKeeper.OnSend_R_SEASON_HRDERBY_MATCHEND();
			}
		}

		protected override void OnUpdatePitchAndSteal()
		{
		}

		protected override void OnExitPitchAndSteal()
		{
			// 최초 입장시 기다리지 않고 바로 Throw로 넘어가는 경우에 wait state의 OnExit에 값을 집어 넣어 주던 것을 여기서 처리할수밖에 없다.
			gameInfo.pitchID = defenseTeam.pitcher.playerStatus.GetFirstPitchID();
			gameInfo.pitchRelease = PitchRelease.Normal;

			aiFunc.CalcPitching( defenseTeam.pitcher, false );
			// The pitch target set by CalcPitching is replaced with a random point within 0.1 of
			// the strike-zone center.
			this.gameInfo.pitchIndicatorPos = gameInfo.pitchPos =
				Utility.strikeZoneCenter + UnityEngine.Random.insideUnitCircle * 0.1f;
			// The table speed is scaled down by 1000 into the unit gameInfo.ballSpeed uses.
			this.gameInfo.ballSpeed = SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.BallSpeed ) * 0.001f;
		}

		protected override void OnEnterThrowStart()
		{
			BallData ballData = BallDataTBL.GetBallData( this.gameInfo.pitchID, false );
			this.ballMgr.BuildSplinePoint_Sample( ballData, this.gameInfo.ballMovement, this.defenseTeam.pitcher.playerThrowHand.transform.position, this.gameInfo.pitchPos );

			if( this.defenseTeam.pitcher != null ) this.defenseTeam.pitcher.parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 1 );

			// The remaining time is truncated to whole seconds for the server message.
			GameKeeper.OnSend_N_SEASON_HRDERBY_THROW( ( int ) this.remainTime, this.concentrate );
		}

		protected override void OnUpdateThrowStart()
		{
		}

		protected override void OnExitThrowStart()
		{
			attackTeam.curBatter.parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bReady.ToString(), 1 );
		}

		protected override void OnEnterThrow()
		{
			base.OnEnterThrow();
			BallData ballData = BallDataTBL.GetBallData( this.gameInfo.pitchID, false );
			this.ballMgr.BuildSplinePoint( ballData, this.gameInfo.ballMovement, this.defenseTeam.pitcher.playerThrowHand.transform.position, this.gameInfo.pitchPos );
		}

		protected override void OnEnterHit()
		{
			if( GameSetting.gQuality == GameSetting.GrapicQuality.Low )
			{
				this.gameMgr.effectMgr.PlayEffectByPos( EffectType.HitNormal, gameInfo.hitPos );
			}
			else
			{
				// Graded hit effects need more than low graphics quality, and the critical effect
				// also requires a fair ball.
				if( !gameInfo.isFoul && Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance )
				{
					this.gameMgr.effectMgr.PlayEffectByPos( EffectType.HitCritical, gameInfo.hitPos );
					this.gameMgr.effectMgr.PlayEffect( EffectType.HitCritical_UI );
				}
				else if( Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance )
					this.gameMgr.effectMgr.PlayEffectByPos( EffectType.HitNormal, gameInfo.hitPos );
				else
					this.gameMgr.effectMgr.PlayEffectByPos( EffectType.HitLow, gameInfo.hitPos );
			}

			if( Singleton<GameGlobal>.Inst.outFieldDistance < gameInfo.impactDistance )
				this.gameSound.PlaySound( EffectSoundType.Hit3 );
			else if( Singleton<GameGlobal>.Inst.inFieldDistance < gameInfo.impactDistance )
				this.gameSound.PlaySound( EffectSoundType.Hit2 );
			else
				this.gameSound.PlaySound( EffectSoundType.Hit1 );

			// The camera only shakes for a big hit by the side the user controls.
			if( Singleton<GameGlobal>.Inst.bigHitDistance < gameInfo.impactDistance && attackTeam.isControl )
			{
				this.gameCamera.Shake();
			}

			// Points are reset before OnHit or OnHomerun read totalPoint, so a previous swing's
			// values are not carried over.
			this.hrPoint.Reset();
			this.isCalcTime = true;
			if( !gameInfo.isFoul )
			{
				if( gameInfo.hitResult == HitResult.Homerun )
				{
					GameSetting.PlayVibrate();
					this.gameSound.PlaySound( EffectSoundType.CrowdCheerHit_Home );
					gameInfo.turnResult = TurnResult.Homerun;
					this.gameInterface.OnTurnResult( gameInfo.turnResult, attackTeam.curBatter );
					this.OnHomerun();
					GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT( this.userPlayer == this.hrRound.homePlayer, ( int ) this.remainTime, this.concentrate, this.userPlayer.maxDistance, 1 );
					// Stops the user clock while the homerun plays out, so replay time is not
					// charged against the round.
					this.isCalcTime = false;

					// For long homeruns, the batter's handedness and the LRValue bands (above 10,
					// between -10 and 10, below -10) choose one of six cameras.
					if( this.gameInfo.impactDistance > this.hrBonusDistance )
					{
						if( attackTeam.curBatter.isLeftHand )
						{
							if( gameInfo.LRValue > 10f )
							{
								this.gameCamera.ActiveCamera( CameraType.BigHomeRun_L_01 );
							}
							else if( gameInfo.LRValue > -10f )
							{
								this.gameCamera.ActiveCamera( CameraType.BigHomeRun_L_02 );
							}
							else
							{
								this.gameCamera.ActiveCamera( CameraType.BigHomeRun_L_03 );
							}
						}
						else
						{
							if( gameInfo.LRValue > 10f )
							{
								this.gameCamera.ActiveCamera( CameraType.BigHomeRun_R_01 );
							}
							else if( gameInfo.LRValue > -10f )
							{
								this.gameCamera.ActiveCamera( CameraType.BigHomeRun_R_02 );
							}
							else
							{
								this.gameCamera.ActiveCamera( CameraType.BigHomeRun_R_03 );
							}
						}
					}
					else
					{
						this.gameCamera.SetTarget( ballMgr.ballObject, gameInfo.LHValue > 10f );
						this.gameCamera.SetTargetPos();
					}
					// A homerun returns here without entering TurnEnd; OnUpdateHit then switches
					// to a trace camera after one second.
					return;
				}
				else
				{
					// A fair non-homerun is scored with a homerun count of 0; a foul skips scoring
					// and goes straight to TurnEnd.
					this.OnHit();
					GameKeeper.OnSend_N_SEASON_HRDERBY_HITRESULT( this.userPlayer == this.hrRound.homePlayer, ( int ) this.remainTime, this.concentrate, this.userPlayer.maxDistance, 0 );
				}
			}
			this.gameMgr.SetGameState( StateType.TurnEnd );
		}

		protected override void OnUpdateHit()
		{
			if( timer.Active )
			{
				if( gameInfo.hitResult == HitResult.Homerun )
				{
					// Waits one second of the hit timer before the camera changes.
					if( timer.Time < 1f )
						return;

					if( this.gameInfo.impactDistance > this.hrBonusDistance )
					{
					if( gameInfo.LRValue > 10f ) this.gameCamera.ActiveCamera( CameraType.TraceCamera_03 );
					else if( gameInfo.LRValue > -10f ) this.gameCamera.ActiveCamera( CameraType.TraceCamera_04 );
					else this.gameCamera.ActiveCamera( CameraType.TraceCamera_05 );										
					this.gameCamera.SetTarget( ballMgr.ballObject, true );
					this.gameCamera.SetTargetPos();
					}
					else  // 우왕~~  드디어 TraceCamera 01을 통해서 플레이어가 지근거리에서 홈런장면을 목격할바탕이 만들어지는 셈... :)
					{
						this.gameCamera.OnHitCamera( CameraType.TraceCamera_01 );
						this.gameCamera.SetMove();
						this.gameCamera.SetTraceBall( false );
					}
				}
				// Turning the timer off makes the camera switch happen only once per hit.
				timer.Active = false;
			}
		}

		protected override void OnExitHit()
		{
			// Contact costs the same concentration as a swing-and-miss does in OnEnterThrowEnd.
			this.concentrate -= SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.Focus_Swing );
		}

		protected override void OnEnterThrowEnd()
		{
			this.gameSound.PlaySound( EffectSoundType.CatcherCatch );
			Player batter = playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_BATTER );
			if( batter != null )
				batter.parameter.SetParameterBOOL( E_PARAMETER_ATTACKER.bHitCancel.ToString(), gameInfo.isSwing ? 0 : 1 );
			this.gameMgr.SetGameState( StateType.TurnEnd );
			// A swing lowers concentration by Focus_Swing and a take raises it by Focus_Looking;
			// the next PitchAndSteal clamps the result.
			if( gameInfo.isSwing )
			{
				this.concentrate -= SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.Focus_Swing );
			}
			else
			{
				this.concentrate += SeasonHomerunDefineTBL.GetData( SeasonHomerunDefine.Focus_Looking );
			}
		}

		protected override void OnUpdateThrowEnd()
		{
		}

		protected override void OnExitThrowEnd()
		{
		}

		protected override void OnEnterTurnEnd()
		{
			// Points stay set after a hit, but a pitch with no contact clears them.
			if( !gameInfo.isHit ) this.hrPoint.Reset();
			if( gameInfo.hitResult != HitResult.Homerun )
			{
				// A shield only triggers the interface; without one, the user player's record is
				// rewritten with its current count and points, and the combo is cleared.
				if( 0 < this.hrDerby.hrInfo.shieldCount ) this.gameInterface.OnShield();
				else
				{
					this.userPlayer.SetHomerun( this.userPlayer.totalCount, gameInfo.impactDistance, this.userPlayer.curPoint, 0 );
					this.hrCombo = -1;
				}
			}
		}

		protected override void OnUpdateTurnEnd()
		{
			if( gameInfo.hitResult == HitResult.Homerun )
			{
				// Bonus time needs a homerun past the bonus distance and is never added in a draw
				// round.
				if( this.gameInfo.impactDistance > this.hrBonusDistance && !this.hrDerby.info.isDrawRound )
				{
					this.remainTime += this.hrBonusTime;
				}
				// After a homerun, the next pitch is scheduled one throwTime after the current
				// clock. Example: remainTime 40 with bonus 2 becomes 42, and the next pitch is due
				// at 39.
				this.nextThrowTime = this.remainTime - this.throwTime;
			}
			else if( this.remainTime < this.nextThrowTime )
			{
				// Otherwise the next pitch waits until the clock passes the scheduled mark, which
				// then moves back by one throwTime. Example: a mark of 39 fires at 38.9 and
				// becomes 36.
				this.nextThrowTime = this.nextThrowTime - this.throwTime;
			}
			else if( !this.isCalcTime && timer.Time > 1f )
			{
				// When the clock is paused, a pitch is released anyway once the timer passes one
				// second.
				this.nextThrowTime = this.nextThrowTime - this.throwTime;
			}
			else
				return;

			this.gameMgr.SetGameState( StateType.PitchAndSteal );
		}

		protected override void OnExitTurnEnd()
		{
			this.gameMgr.effectMgr.StopEffect();
		}

		protected override void OnEnterHomeRun()
		{
		   // A HomeRun state only passes control to TurnEnd, where the homerun bonus time is
		   // handled.
		   this.gameMgr.SetGameState( StateType.TurnEnd );
		}

		protected override void OnUpdateHomeRun()
		{
		}

		protected override void OnExitHomeRun()
		{
		}

		protected override void OnEnterGameEnd()
		{
		}

		protected override void OnUpdateGameEnd()
		{
		}

		protected override void OnExitGameEnd()
		{
		}

		protected override void OnEnterGameExit()
		{
		   base.OnEnterGameExit();
		}

		protected override void OnUpdateGameExit()
		{
		}

		protected override void OnExitGameExit()
		{
		}

		private void CreatePlayer()
		{
			this.playerMgr.CreatePitcher();
			this.playerMgr.CreateDefender();
			this.defenseAIMgr.SetDefensePlayer();

			// Puts the pitcher's animator into homerun-derby mode.
			if( this.defenseTeam.pitcher != null ) this.defenseTeam.pitcher.parameter.SetParameterBOOL( E_PARAMETER_DEFENDER.bHomerunDerbyMode.ToString(), 1 );
			if( this.hrDerby != null )
			{
				// hrRound must be set first, because userPlayer reads it to find the batter to
				// match.
				this.hrRound = this.hrDerby.GetPlayerRound();
				for( int i = 0; i < attackTeam.batters.Length; ++i )
				{
					if( attackTeam.batters[i] != null && attackTeam.batters[i].playerID == this.userPlayer.player.playerID )
					{
						attackTeam.batters[i].playerBase.condition = ConditionState.Normal;
						attackTeam.batters[i].playerStatus.RefreshStatus();
						// A user batter found at index 9 or above is swapped into the first slot
						// and bats first; otherwise that batter's own slot becomes the batting
						// order.
						if( 9 <= i )
						{
							attackTeam.ChangePlayer( attackTeam.batters[0].playerID, attackTeam.batters[i].playerID );
							attackTeam.SetBattingOrder( 0 );
						}
						else
						{
							attackTeam.SetBattingOrder( i );
						}
						break;
					}
				}
				// The batter is created only after the batting order has been set, so it uses the
				// selected player.
				this.playerMgr.CreateBatter();
			}
		}

		protected virtual void OnHit()
		{
			if( this.userPlayer != null )
			{
				// Adds the swing to the derby player with a homerun count of 0, and also to the
				// player's own record.
				this.userPlayer.AddHomerun( 0, gameInfo.impactDistance, this.hrPoint.totalPoint, 0 );
				this.userPlayer.player.AddRecord( 0, gameInfo.impactDistance, this.hrPoint.totalPoint, 0 );
			}
		}

		protected virtual void OnHomerun()
		{
			if( this.userPlayer != null )
			{
				// The combo flag is 1 only when a combo buff has set hrCombo above zero.
				this.userPlayer.AddHomerun( 1, gameInfo.impactDistance, this.hrPoint.totalPoint, ( this.hrCombo > 0 ? 1 : 0 ) );
			}
		}

		private void CalcAISimul()
		{
			if( this.aiPlayer == null ) return;
			this.hrRound = this.hrDerby.GetPlayerRound();

			int simul = 0;
			float remainTime = 0f;
			// The simulated homerun count and remaining time come from the season level; they are
			// stored on the AI player and drive the pacing in OnUpdate.
			Season.HRDerbyManager.GetSimulResult( Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel, this.aiPlayer.player, out simul, out remainTime, this.hrDerby.info.isDrawRound );
			this.aiPlayer.SetSimul( simul, remainTime );
		}

		private void CalcOtherAISimul()
		{
			List<HRDerbyRound> otherRounds = this.hrDerby.GetOhterRounds();
			if( otherRounds == null ) return;

			foreach( HRDerbyRound round in otherRounds )
			{
				// Rounds that already have a result are skipped; an invalid round logs an error,
				// pauses the editor and stops the loop.
				if( round.isResult ) continue;
				if( round == null || !round.isValid )
				{
					Debug.LogErrorFormat( "!!!--ERROR--!!! : {0}({1},{2})", "SeasonHRDerbySimulScene", round.noRound, round.playIndex );
					Debug.Break();
					break;
				}

				int simulAway = 0;
				float remainAwayTime = 0f;
				if( Season.HRDerbyManager.GetSimulResult( Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel, round.awayPlayer.player, out simulAway, out remainAwayTime, false ) )
				{
					round.awayPlayer.SetSimul( simulAway, remainAwayTime );
					round.awayPlayer.SetHomerun( simulAway, remainAwayTime, 0, 0 );
				}

				int simulHome = 0;
				float remainHomeTime = 0f;
				if( Season.HRDerbyManager.GetSimulResult( Singleton<SeasonManager>.Inst.seasonSetInfo.seasonLevel, round.homePlayer.player, out simulHome, out remainHomeTime, false ) )
				{
					// A home count equal to the away count is raised by one, so simulated rounds
					// never tie; if the away simulation returned false, simulAway is still 0 here.
					if( simulHome == simulAway ) ++simulHome;
					round.homePlayer.SetSimul( simulHome, remainHomeTime );
					round.homePlayer.SetHomerun( simulHome, remainHomeTime, 0, 0 );
				}
			}
		}
	}
}
