/*
 * Keeps the baseball match's on-field Player and Judge objects. Load instantiates one hidden
 * character per batter and pitcher into per-team caches, and the Create methods later bind Player
 * records in the batter, runner, pitcher and fielder slots to those objects. Swing and bunt input
 * becomes hit angles and force in the shared gameInfo; the ball physics is run to classify foul,
 * homerun or ground results, and the outcome goes to the runner (AttackAIManager) and defense AI
 * managers. Initialize must run first to allocate the slot arrays and queue the loaders, and Load
 * must finish before _CreatePlayer can find a prefab. Per-frame updates are split between Update
 * (fielders, judges) and UpdateRunner (batter, runners).
 */
using Match;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager
{
	/// <summary>
	/// HitBall resets this to ePP_NONE for every contact processed outside homerun presentation;
	/// nothing else in this class writes it.
	/// </summary>
	public E_PLAYER_POSITION catchPlayer { get; set; }

	public E_PLAYER_POSITION throwCatchPlayer { get; set; }

	private DefenseAIManager defenseAIMgr { get { return gameMgr.defenseAIMgr; } }

	/// <summary>
	/// These accessors re-read Match.Instance.gameMgr on every call instead of caching it, so they
	/// follow whichever GameManager is current. They throw if Match.Instance or its gameMgr is
	/// null.
	/// </summary>
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	private GameInfo gameInfo { get { return gameMgr.gameInfo; } }

	private GameSound gameSound { get { return gameMgr.gameSound; } }

	private Team defenseTeam { get { return gameMgr.defenseTeam; } }

	private Team attackTeam { get { return gameMgr.attackTeam; } }

	private GameCamera gameCamera { get { return gameMgr.gameCamera; } }

	private BallManager ballMgr { get { return gameMgr.ballMgr; } }

	public AIPlayerFunction aiPlayerFunc { get { return gameMgr.aiPlayerFunc; } }

	/// <summary>
	/// Reads the m_PlayerPitcher slot filled by CreatePitcher or RegistPlayer, not
	/// defenseTeam.pitcher; the two can differ while a new pitcher is being placed.
	/// </summary>
	public Player pitcher { get { return GetPlayer(E_PLAYER_POSITION.ePP_P); } }

	/// <summary>
	/// Reads the m_PlayerBatter slot, which CreateBatter fills from attackTeam.curBatter and
	/// DestoyPlayer(ePP_BATTER) clears.
	/// </summary>
	public Player batter { get { return GetPlayer(E_PLAYER_POSITION.ePP_BATTER); } }

	/// <summary>
	/// 현재 투수가 책임지는 주자 수
	/// </summary>
	public int responsibleRunnerCount
	{
		get
		{
			// Counts occupied runner slots whose recorder points to the very recorder object of
			// the current defensive pitcher. The test uses reference identity, so after a pitching
			// change, runners who reached against the previous pitcher are not counted. Example:
			// runners on 1B and 3B reached against the starter and the reliever is now pitching,
			// so the result is 0. Needs Initialize to have allocated m_PlayerRunner and a non-null
			// defenseTeam.pitcher.
			int count = 0;
			for (int i = 0; i < m_PlayerRunner.Length; i++)
			{
				if (m_PlayerRunner[i] != null &&
					object.ReferenceEquals(m_PlayerRunner[i].recorder.opponentPitcher, defenseTeam.pitcher.recorder))
				{
					count++;
				}
			}
			return count;
		}
	}


	#region Field
	/// <summary>
	/// Shared base character prefab. Every batter, pitcher, fielder and runner object is cloned
	/// from it. While it is null, _CreateCharacter returns null and character creation fails.
	/// </summary>
	private GameObject m_LoadGameObject_Player = null;                           // 게임에서 사용하는 Player

	/// <summary>
	/// Home-plate judge model; the next field is the model shared by the three base judges.
	/// LoadJudge clears and reloads both.
	/// </summary>
	private GameObject m_LoadGameObjectJudge_H = null;
	private GameObject m_LoadGameObjectJudge = null;

	/// <summary>
	/// Animator controllers are kept as plain Objects and cast to RuntimeAnimatorController only
	/// inside SetAnimator, which chooses one by role and handedness.
	/// </summary>
	private Object m_LoadAnimatorAttackerR = null;
	private Object m_LoadAnimatorAttackerL = null;
	private Object m_LoadAnimatorJudge = null;
	private Object m_LoadAnimatorJudgeCH = null;
	private Object m_LoadAnimatorDefender = null;

	/// <summary>
	/// Role slots. They hold references to Player records owned by the teams; this class only
	/// points at them.
	/// </summary>
	private Player m_PlayerBatter = null;
	private Player m_PlayerPitcher = null;
	private Player m_PlayerCatcher = null;
	/// <summary>
	/// Fielder slots: index 0..6 holds 1B, 2B, 3B, SS, LF, CF, RF, in the same order as the
	/// E_PLAYER_POSITION values after ePP_C.
	/// </summary>
	private Player[] m_PlayerDefender = null;
	/// <summary>
	/// Runner slots: index 0, 1 and 2 hold the runners standing on 1B, 2B and 3B.
	/// </summary>
	private Player[] m_PlayerRunner = null;
	/// <summary>
	/// Judge slots: index 0 is the home-plate judge, and 1..3 are the 1B, 2B and 3B judges, offset
	/// from ePP_JUDGE_H.
	/// </summary>
	private Judge[] m_PlayerJudge = null;

	/// <summary>
	/// Runner AI manager. Initialize replaces it on every call. GetPlayer resolves runner roles
	/// through it rather than through m_PlayerRunner.
	/// </summary>
	public AttackAIManager runnerMgr { get; set; }

	/// <summary>
	/// Per-team caches of instantiated character objects. GetPlayerObject matches only on player
	/// ID, so handedness and attack/defense do not form part of the key, and the first object
	/// stored for an ID is the one that gets reused.
	/// </summary>
	private List<PlayerHash> listHomePlayer = new System.Collections.Generic.List<PlayerHash>();
	private List<PlayerHash> listAwayPlayer = new System.Collections.Generic.List<PlayerHash>();
	#endregion

	#region Method
	#region Create
	/// <summary>
	/// 플레이어 초기화.
	/// </summary>
	public void Initialize(bool simulator)
	{
		// The fielder array is reallocated on every call. The runner and judge arrays are created
		// only once, so a second Initialize keeps their existing references.
		m_PlayerDefender = new Player[7];

		// A fresh runner manager is created and initialized each time; any previous one is dropped
		// without a Destroy call here.
		runnerMgr = new AttackAIManager();
		runnerMgr.Initialize(simulator);
		// Fixed sizes below: three runner bases and four judges. The index mappings in
		// RegistPlayer, GetJudge and DestoyPlayer rely on these sizes.
		if (m_PlayerRunner == null)
		{
			m_PlayerRunner = new Player[3];
		}

		if (m_PlayerJudge == null)
		{
			m_PlayerJudge = new Judge[4];
		}

		// In simulator mode no asset loaders are queued, so no prefab or animator is loaded and no
		// character objects or judges get created.
		if (!simulator)
		{
			// Both loaders are queued under the Player resource type and report success through
			// their bool result. Load also builds the character caches for both teams, so the
			// teams must already be filled when the loader runs.
			Match.RescLoader.ADD(RescType.Player, new dgRescLoad(this.Load));
			Match.RescLoader.ADD(RescType.Player, new dgRescLoad(this.LoadJudge));
		}
	}

	/// <summary>
	/// 리소스 로드
	/// </summary>
	private bool Load()
	{
		// 캐릭터
		m_LoadGameObject_Player = AssetLoader.LoadAsset<GameObject>(ResourcePathConfig.g_PlayerBaseModelPath);

		// Right-handed attacker and shared defender controllers. The batter and runner roles pick
		// the left or right controller in SetAnimator.
		m_LoadAnimatorAttackerR = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlAttackerR);
		m_LoadAnimatorDefender = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlDefender);

		#region temp
		// The left attacker and the two judge controllers are loaded here as well; a null result
		// only makes SetAnimator return false for those roles.
		m_LoadAnimatorAttackerL = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlAttackerL);
		m_LoadAnimatorJudge = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlJudge);
		m_LoadAnimatorJudgeCH = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlJudgeCH);
		#endregion

		// Pre-instantiates hidden characters for both teams, home first. _CreatePlayer later
		// reuses them by player ID instead of instantiating during play.
		MakePlayerObjectHash(Match.Instance.gameMgr.homeTeam, true);
		MakePlayerObjectHash(Match.Instance.gameMgr.awayTeam, false);

		// Animation events drive the game flow from here on: the Throw event calls OnPitcherThrow
		// and the Hit event calls HitBall.
		gameMgr.SetOnAnimatorEventFunction(AnimatorEventType.Throw, OnPitcherThrow);
		gameMgr.SetOnAnimatorEventFunction(AnimatorEventType.Hit, HitBall);

		// Returns true even if some assets came back null. A missing base prefab shows up later as
		// _CreatePlayer returning false.
		return true;
	}

	private bool LoadJudge()
	{
		// Both references are cleared first, so a failed reload leaves nulls and not stale models.
		m_LoadGameObjectJudge_H = null;
		m_LoadGameObjectJudge = null;
		// The model path is the judge base path plus the resource cache manager's option suffix.
		string strPath = string.Format("{0}{1}", ResourcePathConfig.g_JudgeAModelPath, gameMgr.resourceCacheMgr.GetOptionEndofWord());
		// Only one trailing '/' is removed, so a path that ends in two slashes keeps one of them.
		if (strPath[strPath.Length - 1] == '/')
		{
			strPath = strPath.Remove(strPath.Length - 1);
		}
		m_LoadGameObjectJudge_H = AssetLoader.LoadAsset<UnityEngine.GameObject>(strPath);

		strPath = string.Format("{0}{1}", ResourcePathConfig.g_JudgeBModelPath, gameMgr.resourceCacheMgr.GetOptionEndofWord());
		if (strPath[strPath.Length - 1] == '/')
		{
			strPath = strPath.Remove(strPath.Length - 1);
		}
		m_LoadGameObjectJudge = AssetLoader.LoadAsset<UnityEngine.GameObject>(strPath);

		// If either judge model is missing the load reports failure and no judges are created.
		if (null == m_LoadGameObjectJudge_H)
		{
			return false;
		}

		if (null == m_LoadGameObjectJudge)
		{
			return false;
		}

		// 홈런 더비 모드에서는 심판을 생성하지 않음.
		if (Match.Instance.dataMgr.moduleType != PlayModuleType.HomerunDerby &&
			Match.Instance.dataMgr.moduleType != PlayModuleType.HomerunMode)
		{
			// Judges are created only for modules other than the two homerun modes. In those modes
			// m_PlayerJudge stays full of nulls, and every judge lookup returns null.
			CreateJudge();
		}

		return true;
	}

	/// <summary>
	/// 플레이어 오브젝트 파괴
	/// </summary>
	public void Destoy()
	{
		// Tears down only the runner manager. Player records, cached character objects and judges
		// are left as they are.
		runnerMgr.Destroy();
	}

	public void CreateJudge()
	{
		// Slot i maps to the role ePP_JUDGE_H + i, so the four judge enum values must be
		// consecutive in the order home, 1B, 2B, 3B.
		for (int i = 0; i < m_PlayerJudge.Length; i++)
		{
			Judge judge = new Judge();

			//캐릭터 생성
			GameObject goPlayer = null;
			// The home-plate judge is cloned from its own model; the three base judges share the
			// other model.
			switch (E_PLAYER_POSITION.ePP_JUDGE_H + i)
			{
				case E_PLAYER_POSITION.ePP_JUDGE_H:
					goPlayer = GameObject.Instantiate(m_LoadGameObjectJudge_H);
					break;
				case E_PLAYER_POSITION.ePP_JUDGE_1B:
				case E_PLAYER_POSITION.ePP_JUDGE_2B:
				case E_PLAYER_POSITION.ePP_JUDGE_3B:
					goPlayer = GameObject.Instantiate(m_LoadGameObjectJudge);
					break;
			}

			// A failed instantiation leaves this judge slot as it was and moves on to the next
			// one.
			if (null == goPlayer)
				continue;

			// 부모노드 지정
			if (null != goPlayer)
			{
				// Judges are parented under the "[JUDGE]" scene root; if that root is missing, the
				// object stays at the scene root.
				Transform trans = GetPlayerParents(E_PLAYER_POSITION.ePP_JUDGE_H + i);
				if (null != trans)
				{
					goPlayer.transform.parent = trans;
				}
			}

			// 애니메이터 가져오기
			SetAnimator(goPlayer, E_PLAYER_POSITION.ePP_JUDGE_H + i, true);

			// The judge gets its animator before Initialize. The true handedness flag passed to
			// SetAnimator has no effect for judge roles.
			judge.Initialize(E_PLAYER_POSITION.ePP_JUDGE_H + i, goPlayer, false);

			m_PlayerJudge[i] = judge;
		}
	}

	/// <summary>
	/// 타자 할당
	/// </summary>
	public void CreateBatter()
	{
		GameObject existingObject = null;

		// _CreatePlayer renames each bound object after its role, so this finds the previous
		// batter object by the name "ePP_BATTER" and hides it. GameObject.Find only returns active
		// objects, so an already hidden one is left alone.
		existingObject = GameObject.Find(E_PLAYER_POSITION.ePP_BATTER.ToString());
		if (existingObject != null)
		{
			existingObject.SetActive(false);
		}

		// 타자 인스턴스화
		m_PlayerBatter = gameMgr.attackTeam.curBatter;

		/// 좌타라도 투구 손이 다르면 타자의 역할도 바뀜.
		if (Match.Instance.gameMgr.defenseTeam.pitcher != null
			&& (m_PlayerBatter.playerBase.batterHand == PlayerHand.LTBH ||
			m_PlayerBatter.playerBase.batterHand == PlayerHand.RTBH))
		{
			// Switch hitters (LTBH or RTBH) take the side opposite the pitcher's throwing hand: a
			// left-handed thrower gives false (right-side batter model), a right-handed thrower
			// gives true.
			bool rOrl = !Match.Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true);

			_CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, rOrl, true);
		}
		else
		{
			// Other batters use their fixed batting hand; the false first argument selects the
			// batting side in Utility.IsLeftHand.
			_CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, Utility.IsLeftHand(false, m_PlayerBatter.playerBase.batterHand), true);
		}

		if (null == m_PlayerBatter)
			return;

		// 부위교체 체크
		PlayerPartsData data = PlayerPartsTBL.GetData(m_PlayerBatter.playerBase.playerData.partsID);
		// Applies part swaps listed in the batter's parts table row, if the row exists.
		if (data != null)
			m_PlayerBatter.parts.CheckSwitchParts(data);

		// Batters and runners use the plain shadow with the projector shadow off; the pitcher is
		// set up the other way round in CreatePitcher.
		m_PlayerBatter.runState = E_RUN_STATE.OnBatterBox;
		m_PlayerBatter.playerShadowPJ.SetActive(false);
		m_PlayerBatter.playerShadow.SetActive(true);

		// 주자 매니저에 플레이어를 할당해 준다.
		runnerMgr.SetRunnerPlayer(m_PlayerBatter);

		// The home-plate judge's bLeft animator flag follows the batter's side so the judge's
		// stance matches it. It runs after runnerMgr has taken the batter.
		Judge judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
		if (judge != null)
		{
			judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bLeft.ToString(), m_PlayerBatter.isLeftHand ? 1 : 0);
		}
	}

	/// <summary>
	/// 주자 생성
	/// </summary>
	public void CreateRunner(E_PLAYER_POSITION eRole, int nPlayerID)
	{
		// eRole must be one of the three runner roles; nIndex is the matching runner slot (0, 1 or
		// 2).
		int nIndex = -1;
		switch (eRole)
		{
			case E_PLAYER_POSITION.ePP_RUNNER_1B: nIndex = 0; break;
			case E_PLAYER_POSITION.ePP_RUNNER_2B: nIndex = 1; break;
			case E_PLAYER_POSITION.ePP_RUNNER_3B: nIndex = 2; break;
		}

		// Looks up the runner in the attacking lineup by player ID; the first match is used and
		// the loop then breaks.
		for (int i = 0; i < attackTeam.batters.Length; i++)
		{
			if (attackTeam.batters[i] != null && attackTeam.batters[i].playerBase.playerID == nPlayerID)
			{
				// The role and slot are written before the character is bound, so they stay set
				// even if _CreatePlayer fails below.
				attackTeam.batters[i].playerRole = eRole;
				m_PlayerRunner[nIndex] = attackTeam.batters[i];
				// Runners are created as attackers, using their batting hand to choose the left or
				// right attacker controller.
				if (_CreatePlayer(m_PlayerRunner[nIndex], eRole, Utility.IsLeftHand(false, m_PlayerRunner[nIndex].playerBase.batterHand), true) == false)
					continue;

				// The bRunner animator flag moves the shared attacker controller into its runner
				// states, and ActivePlayerRoleParts swaps the equipment to match the runner role.
				m_PlayerRunner[nIndex].parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
				m_PlayerRunner[nIndex].parts.ActivePlayerRoleParts();

				m_PlayerRunner[nIndex].playerShadowPJ.SetActive(false);
				m_PlayerRunner[nIndex].playerShadow.SetActive(true);

				// The run state records which base the runner stands on, mirroring the role given.
				switch (eRole)
				{
					case E_PLAYER_POSITION.ePP_RUNNER_1B: m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase1B; break;
					case E_PLAYER_POSITION.ePP_RUNNER_2B: m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase2B; break;
					case E_PLAYER_POSITION.ePP_RUNNER_3B: m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase3B; break;
				}

				// The runner manager must know the runner before the wait animation plays and
				// before Reset runs.
				runnerMgr.SetRunnerPlayer(m_PlayerRunner[nIndex]);
				m_PlayerRunner[nIndex].PlayAnimationState(@"ATTACKER.RUNNER.R_WAIT.WAIT");
				// Unlike CreateRunnerTool, this path also resets the Player afterwards.
				m_PlayerRunner[nIndex].Reset();
				break;
			}
		}
	}
	/// <summary>
	/// 개발툴 주자 생성
	/// </summary>
	public void CreateRunnerTool(E_PLAYER_POSITION eType, int nOrder)
	{
		// A tool request for an occupied base is ignored, so existing runners are not overwritten.
		if (eType == E_PLAYER_POSITION.ePP_RUNNER_1B && m_PlayerRunner[0] != null ||
			eType == E_PLAYER_POSITION.ePP_RUNNER_2B && m_PlayerRunner[1] != null ||
			eType == E_PLAYER_POSITION.ePP_RUNNER_3B && m_PlayerRunner[2] != null)
		{
			return;
		}

		int nIndex = -1;
		switch (eType)
		{
			case E_PLAYER_POSITION.ePP_RUNNER_1B: nIndex = 0; break;
			case E_PLAYER_POSITION.ePP_RUNNER_2B: nIndex = 1; break;
			case E_PLAYER_POSITION.ePP_RUNNER_3B: nIndex = 2; break;
		}

		if (nIndex != -1)
		{
			// The runner is taken by batting-order index, not by player ID, and playerRole is not
			// assigned here, unlike in CreateRunner.
			m_PlayerRunner[nIndex] = gameMgr.attackTeam.batters[nOrder];
			// Binding failure stops the method, but the slot already holds the batter.
			if (_CreatePlayer(m_PlayerRunner[nIndex], eType, Utility.IsLeftHand(false, m_PlayerRunner[nIndex].playerBase.batterHand), true) == false)
				return;

			m_PlayerRunner[nIndex].parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
			m_PlayerRunner[nIndex].parts.ActivePlayerRoleParts();

			m_PlayerRunner[nIndex].playerShadowPJ.SetActive(false);
			m_PlayerRunner[nIndex].playerShadow.SetActive(true);

			switch (eType)
			{
				case E_PLAYER_POSITION.ePP_RUNNER_1B: m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase1B; break;
				case E_PLAYER_POSITION.ePP_RUNNER_2B: m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase2B; break;
				case E_PLAYER_POSITION.ePP_RUNNER_3B: m_PlayerRunner[nIndex].runState = E_RUN_STATE.OnBase3B; break;
			}

			// Registers with the runner manager and starts the wait animation, without the Reset
			// call that CreateRunner makes.
			runnerMgr.SetRunnerPlayer(m_PlayerRunner[nIndex]);
			m_PlayerRunner[nIndex].PlayAnimationState(@"ATTACKER.RUNNER.R_WAIT.WAIT");
		}
	}


	#region 수비 플레이어 할당 -----------------------------------------------------------------------------
	/// <summary>
	/// 투수 할당
	/// </summary>
	public void CreatePitcher()
	{
		// The previous pitcher's object is hidden before the slot is replaced, so a pitching
		// change does not leave two pitchers visible.
		if (m_PlayerPitcher != null) m_PlayerPitcher.SetActive(false);

		// TryGetValue sets the slot to null when the defense has no pitcher entry.
		gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.P, out m_PlayerPitcher);
		// Pitchers use their pitching hand for the model side and are bound as defenders (bAtk
		// false).
		if (_CreatePlayer(m_PlayerPitcher, E_PLAYER_POSITION.ePP_P, Match.Utility.IsLeftPitch(m_PlayerPitcher.playerBase.pitcherHand), false) == false)
			return;

		// The pitcher uses the projector shadow, unlike every other player set up in this class.
		m_PlayerPitcher.playerShadowPJ.SetActive(true);
		m_PlayerPitcher.playerShadow.SetActive(false);
	}

	/// <summary>
	/// 수비수 할당
	/// </summary>
	public void CreateDefender()
	{
		// The catcher is always bound with the right-side model (left flag false), whatever his
		// hand.
		gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.C, out m_PlayerCatcher);
		// A failed catcher binding returns at once, so none of the seven fielders is created
		// either.
		if (_CreatePlayer(m_PlayerCatcher, E_PLAYER_POSITION.ePP_C, false, false) == false)
			return;

		// 홈런 연출일 때는 그림자를 안 만들어 본다. (낮에 그림자 쳐서 이상하게 보임)
		if (!gameMgr.isHomerun)
		{
			// Shadows are switched only outside homerun presentation; during it the objects keep
			// their previous shadow state.
			m_PlayerCatcher.playerShadowPJ.SetActive(false);
			m_PlayerCatcher.playerShadow.SetActive(true);
		}

		// Initialize already allocates this array; this keeps CreateDefender usable if it is
		// called before Initialize.
		if (m_PlayerDefender == null)
		{
			m_PlayerDefender = new Player[7];
		}

		// Fielder i uses PlayerPosition C+1+i and E_PLAYER_POSITION ePP_C+1+i. Both enums must
		// list 1B through RF right after C in the same order: i = 0 is 1B, i = 6 is RF.
		for (int i = 0; i < 7; i++)
		{
			gameMgr.defenseTeam.defender.TryGetValue((PlayerPosition)((int)PlayerPosition.C + i + 1), out m_PlayerDefender[i]);
			// The true first argument makes Utility.IsLeftHand use the defensive reading of the
			// player's hand. A failed binding skips only this fielder.
			if (_CreatePlayer(m_PlayerDefender[i], (E_PLAYER_POSITION)(i + (int)E_PLAYER_POSITION.ePP_C + 1), Utility.IsLeftHand(true, m_PlayerDefender[i].playerBase.batterHand), false) == false)
				continue;

			// 홈런 연출일 때는 그림자를 안 만들어 본다. (낮에 그림자 쳐서 이상하게 보임)
			if (!gameMgr.isHomerun)
			{
				m_PlayerDefender[i].playerShadowPJ.SetActive(false);
				m_PlayerDefender[i].playerShadow.SetActive(true);
			}
		}
	}
	#endregion 수비 플레이어 할당

	/// <summary>
	/// Builds the character cache for one team. Each lineup batter and each pitcher gets a hidden
	/// instance parented under the team's root, registered by player ID.
	/// </summary>
	public void MakePlayerObjectHash(Team team, bool bHomeTeam)
	{
		for (int i = 0; i < team.batters.Length; i++)
		{
			if (team.batters[i] == null)
				continue;

			// The batting side here is the batter's natural side; switch hitters are handled in
			// the branch below.
			bool bLeftBat = Utility.IsLeftHand(false, team.batters[i].playerBase.batterHand);

			// Switch hitters get two instances, left (j = 0) and then right. Only the first is
			// stored in the cache, because AddPlayerHash skips IDs already present.
			if (team.batters[i].playerBase.batterHand == PlayerHand.LTBH ||
				team.batters[i].playerBase.batterHand == PlayerHand.RTBH)
			{
				for (int j = 0; j < 2; j++)
				{
					// _CreateCharacter parents under "[_HOME]" or "[_AWAY]", keeping the two
					// teams' objects in separate roots.
					GameObject goPlayer = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, (j == 0) ? true : false, bHomeTeam);
					AddPlayerHash(bHomeTeam, team.batters[i].playerID, (j == 0) ? true : false, true, goPlayer);

					if (null != goPlayer)
					{
						goPlayer.SetActive(false);
					}
				}
			}
			else
			{
				GameObject goPlayer = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, bLeftBat, bHomeTeam);
				AddPlayerHash(bHomeTeam, team.batters[i].playerID, bLeftBat, true, goPlayer);

				if (null != goPlayer)
				{
					goPlayer.SetActive(false);
				}
			}
		}

		// Pitchers are cached by throwing hand. A player listed both as batter and as pitcher
		// keeps whichever object was stored first, which is the batter's.
		for (int i = 0; i < team.pitchers.Length; i++)
		{
			// 예외처리
			if (team.pitchers[i] == null)
				continue;

			bool bLeftThrow = Utility.IsLeftPitch(team.pitchers[i].playerBase.pitcherHand);
			// Created through the pitcher role so it lands under the same team root as the
			// batters.
			GameObject goPlayer = _CreateCharacter(E_PLAYER_POSITION.ePP_P, bLeftThrow, bHomeTeam);
			AddPlayerHash(bHomeTeam, team.pitchers[i].playerID, bLeftThrow, false, goPlayer);

			// Every cached object starts hidden; _CreatePlayer activates it when the player is
			// bound to a role.
			if (null != goPlayer)
			{
				goPlayer.SetActive(false);
			}
		}
	}

	public void AddPlayerHash(bool bHomeTeam, int nPlayerID, bool bLeft, bool bAtk, GameObject go)
	{
		GameObject cachego = null;
		// Adds the object only if no entry with this player ID exists yet; bLeft and bAtk do not
		// affect the lookup.
		int index = GetPlayerObject(bHomeTeam, nPlayerID, bLeft, bAtk, out cachego);
		// A null object is stored as well. Later lookups for that ID then find an entry holding
		// null, and _CreatePlayer reports failure instead of instantiating again.
		if (index == -1)
		{
			if (bHomeTeam)
				listHomePlayer.Add(new PlayerHash(nPlayerID, go));
			else
				listAwayPlayer.Add(new PlayerHash(nPlayerID, go));
		}
	}

	public int GetPlayerObject(bool bHomeTeam, int nPlayerID, bool bLeft, bool bAtk, out GameObject go)
	{
		// A linear search on player ID in the chosen team's list. It returns the entry index and
		// its object, or -1 and null when absent.
		List<PlayerHash> list = bHomeTeam ? listHomePlayer : listAwayPlayer;
		go = null;
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (nPlayerID == list[i].nPlayerID)
				{
					go = list[i].go;
					return i;
				}
			}
		}
		return -1;
	}

	public void ClearRunner()
	{
		// Clears all three bases through DestoyPlayer, which also tells the runner manager and
		// clears each runner's object. The batter slot is not touched.
		DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
	}
	#endregion Create

	#region CreatePlayer Update
	public void RegistPlayer(bool bReg, E_PLAYER_POSITION eRole, Player player = null)
	{
		// Fills or clears one role slot. With bReg false the slot is cleared whatever player is
		// passed. Roles outside the batter, runners, pitcher, catcher and fielders are ignored.
		switch (eRole)
		{
			case E_PLAYER_POSITION.ePP_BATTER: m_PlayerBatter = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_RUNNER_1B: m_PlayerRunner[0] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_RUNNER_2B: m_PlayerRunner[1] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_RUNNER_3B: m_PlayerRunner[2] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_P: m_PlayerPitcher = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_C: m_PlayerCatcher = bReg ? player : null; break;
			// Fielder roles map to m_PlayerDefender indices 0..6, matching the order
			// CreateDefender fills them.
			case E_PLAYER_POSITION.ePP_1B: m_PlayerDefender[0] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_2B: m_PlayerDefender[1] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_3B: m_PlayerDefender[2] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_SS: m_PlayerDefender[3] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_LF: m_PlayerDefender[4] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_CF: m_PlayerDefender[5] = bReg ? player : null; break;
			case E_PLAYER_POSITION.ePP_RF: m_PlayerDefender[6] = bReg ? player : null; break;
		}
	}

	/// <summary>
	/// 타자 & 주자 파괴
	/// </summary>
	public void DestoyPlayer(E_PLAYER_POSITION ePosition)
	{
		switch (ePosition)
		{
			case E_PLAYER_POSITION.ePP_BATTER:
				{
					// The batter slot is cleared and the runner manager releases the batter, but
					// the batter's object is not cleared here, unlike a runner's.
					m_PlayerBatter = null;
					runnerMgr.DestroyRunner(ePosition);
				}
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				// The slot index is the offset from ePP_RUNNER_1B, so the runner enum values must
				// be consecutive: ePP_RUNNER_3B gives 2.
				int nIndex = (int)ePosition - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;

				if (m_PlayerRunner[nIndex] != null)
				{
					runnerMgr.DestroyRunner(ePosition);
					// Empty slots are skipped. For an occupied one, the runner manager is told
					// before the Player's object is cleared and the slot emptied.
					m_PlayerRunner[nIndex].ClearObject();
					m_PlayerRunner[nIndex] = null;
				}
				break;
		}
	}

	public void Update()
	{
		// Covers fielders, pitcher, catcher and judges. The batter and runners are ticked
		// separately in UpdateRunner, so the caller decides the order of the two groups.
		if (m_PlayerDefender != null)
		{
			for (int i = 0; i < m_PlayerDefender.Length; i++)
			{
				if (m_PlayerDefender[i] != null)
				{
					m_PlayerDefender[i].Update();
				}
			}
		}

		if (m_PlayerPitcher != null)
		{
			m_PlayerPitcher.Update();
		}

		if (m_PlayerCatcher != null)
		{
			m_PlayerCatcher.Update();
		}

		if (m_PlayerJudge != null)
		{
			for (int i = 0; i < m_PlayerJudge.Length; i++)
			{
				if (m_PlayerJudge[i] != null)
				{
					m_PlayerJudge[i].Update();
				}
			}
		}
	}

	public void UpdateRunner()
	{
		// Ticks the batter before the runners on 1B, 2B, 3B in slot order.
		if (m_PlayerBatter != null)
		{
			m_PlayerBatter.Update();
		}

		if (m_PlayerRunner != null)
		{
			for (int j = 0; j < m_PlayerRunner.Length; j++)
			{
				if (m_PlayerRunner[j] != null)
				{
					m_PlayerRunner[j].Update();
				}
			}
		}
	}

	public Player[] GetDefenderPlayerList()
	{
		// Returns the internal array itself, so changes a caller makes to it change the fielder
		// slots.
		return m_PlayerDefender;
	}

	public bool IsEmptyRunner()
	{
		// 타자가 혼자 있더라도 주자가 없다고 판단한다.

		if (m_PlayerRunner == null)
		{
			return true;
		}

		// Only the three base slots are checked; a batter alone on the field still counts as no
		// runners.
		for (int i = 0; i < m_PlayerRunner.Length; i++)
		{
			if (m_PlayerRunner[i] != null)
				return false;
		}

		return true;
	}

	public int GetRunnerCount()
	{
		int count = 0;
		// Counts occupied slots, including runners already out or scored until DestoyPlayer
		// removes them. Throws if Initialize has not allocated the array.
		for (int i = 0; i < m_PlayerRunner.Length; i++)
		{
			if (m_PlayerRunner[i] != null)
				count++;
		}
		return count;
	}

	public int GetAliveRunnerCount()
	{
		int count = 0;
		for (int i = 0; i < m_PlayerRunner.Length; i++)
		{
			// Excludes runners whose AI is marked out or scored. Each occupied slot must have a
			// non-null aiAttack.
			if (m_PlayerRunner[i] != null &&
				m_PlayerRunner[i].aiAttack.isOut == false &&
				m_PlayerRunner[i].aiAttack.isScore == false)
			{
				count++;
			}
		}
		return count;
	}

	public int GetOutRunnerCount()
	{
		int count = 0;
		Player player = null;
		// Walks four roles from ePP_BATTER, which covers the batter and the three runner roles
		// only if those enum values are consecutive. The runners come through runnerMgr via
		// GetPlayer, not from m_PlayerRunner.
		for (int i = 0; i < (4); i++)
		{
			player = GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.ePP_BATTER + i));
			if(player != null &&
				player.aiAttack != null &&
				player.aiAttack.isOut)
			{
				count++;
			}
		}
		return count;
	}

	public Player GetPlayer(E_PLAYER_POSITION ePosition)
	{
		// Maps a role to its slot; roles that are not handled, judges included, return null.
		switch (ePosition)
		{
			case E_PLAYER_POSITION.ePP_P: return m_PlayerPitcher;
			case E_PLAYER_POSITION.ePP_C: return m_PlayerCatcher;
			case E_PLAYER_POSITION.ePP_BATTER: return m_PlayerBatter;
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_SS:
			case E_PLAYER_POSITION.ePP_LF:
			case E_PLAYER_POSITION.ePP_CF:
			case E_PLAYER_POSITION.ePP_RF:
				// Fielder index is the offset from ePP_1B: ePP_SS gives 3, ePP_RF gives 6.
				return m_PlayerDefender == null ? null : m_PlayerDefender[((int)ePosition - (int)E_PLAYER_POSITION.ePP_1B)];
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				// Runner roles are resolved through the runner manager's assignment, which may
				// differ from the m_PlayerRunner slots during a play.
				PlayerAIAttack aiAttack = runnerMgr.GetRunner(ePosition);
				if (aiAttack == null)
					return null;
				return aiAttack.m_Player;
		}

		return null;
	}

	/// <summary>
	/// 특정한 베이스로 이동중인 플레이어를 찾아 return 한다.
	/// </summary>
	public Player GetNextBasePlayer(int nextBase)
	{
		// Runners are checked first in slot order, then the batter; the first player whose AI
		// target base equals nextBase is returned.
		for (int i = 0; i < m_PlayerRunner.Length; i++)
		{
			if (m_PlayerRunner[i] != null && nextBase.Equals(m_PlayerRunner[i].aiAttack.nextBase))
			{
				return m_PlayerRunner[i];
			}
		}

		if(m_PlayerBatter != null && m_PlayerBatter.aiAttack.nextBase == nextBase)
		{
			return m_PlayerBatter;
		}
		
		return null;
	}

	public Judge GetJudge(E_PLAYER_POSITION ePosition)
	{
		switch (ePosition)
		{
			case E_PLAYER_POSITION.ePP_JUDGE_H:
			case E_PLAYER_POSITION.ePP_JUDGE_1B:
			case E_PLAYER_POSITION.ePP_JUDGE_2B:
			case E_PLAYER_POSITION.ePP_JUDGE_3B:
				// Index is the offset from ePP_JUDGE_H (home 0 through 3B 3); non-judge roles
				// return null.
				return m_PlayerJudge[ePosition - E_PLAYER_POSITION.ePP_JUDGE_H];
		}

		return null;
	}

	public GameObject _CreateCharacter(E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bHomeTeam)
	{
		// Without the loaded base prefab no object is made, which is the normal outcome in
		// simulator mode.
		if (null == m_LoadGameObject_Player)
		{
			return null;
		}

		GameObject goPlayer = GameObject.Instantiate(m_LoadGameObject_Player);

		// 부모노드 지정
		if (null != goPlayer)
		{
			// Players are parented under the team root chosen by bHomeTeam. If that root is
			// missing, the object stays at the scene root.
			Transform trans = GetPlayerParents(ePosition, bHomeTeam);
			if (null != trans)
			{
				goPlayer.transform.parent = trans;
			}
		}

		return goPlayer;
	}

	public void CreateCharater_Force(Player player, E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_RUNNER_1B)
	{
		// Binds a player who has no character yet, by default as a runner on 1B, using his batting
		// hand. OnWalkOff_ATK uses it for lineup members whose parameter component is still null.
		_CreatePlayer(player, pos, Utility.IsLeftHand(false, player.playerBase.batterHand), true);
	}

	/// <summary>
	/// Binds a Player record to a character object: it reuses the cached object for the player's ID
	/// or creates and caches one, then sets the animator, names the object after the role,
	/// activates it and initializes the Player. It returns false only when no object is available.
	/// </summary>
	private bool _CreatePlayer(Player player, E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bAtk)
	{
		//캐릭터 생성
		GameObject goPlayer = null;

		// 이미 생성된 오브젝트 찾기
		if (GetPlayerObject(player.isHomeTeam, player.playerID, bLeftThrow, bAtk, out goPlayer) == -1)
		{
			// A freshly created object is cached right away, so the next binding of this player
			// reuses it.
			goPlayer = _CreateCharacter(ePosition, bLeftThrow, player.isHomeTeam);
			AddPlayerHash(player.isHomeTeam, player.playerID, bLeftThrow, false, goPlayer);
			if (null != goPlayer)
			{
				goPlayer.SetActive(false);
			}
		}

		// Everything below needs a live object; a null one (no prefab or a cached null) fails the
		// whole binding.
		if (null == goPlayer)
			return false;

		#region temp
		// 애니메이터 가져오기
		SetAnimator(goPlayer, ePosition, bLeftThrow);
		#endregion

		// 이름 설정
		goPlayer.name = ePosition.ToString();

		// The object is named after its role, which is how CreateBatter later finds it, and
		// activated before Player.Initialize runs on it.
		goPlayer.SetActive(true);

		player.Initialize(goPlayer, ePosition, bLeftThrow);
		return true;
	}

	public bool SetAnimator(GameObject goPlayer, E_PLAYER_POSITION eRole, bool bLeft)
	{
		Object resc = null;

		// 캐릭터  컨트롤러 가져오기
		switch (eRole)
		{
			// The catcher and the other fielders share the defender controller. Attackers pick the
			// left or right controller from bLeft, the base judges share one controller and the
			// home-plate judge has his own.
			case E_PLAYER_POSITION.ePP_C:
				resc = m_LoadAnimatorDefender;
				break;
			case E_PLAYER_POSITION.ePP_P:
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_SS:
			case E_PLAYER_POSITION.ePP_LF:
			case E_PLAYER_POSITION.ePP_CF:
			case E_PLAYER_POSITION.ePP_RF:
				resc = m_LoadAnimatorDefender;
				break;
			case E_PLAYER_POSITION.ePP_BATTER:
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				resc = bLeft ? m_LoadAnimatorAttackerL : m_LoadAnimatorAttackerR;
				break;
			case E_PLAYER_POSITION.ePP_JUDGE_1B:
			case E_PLAYER_POSITION.ePP_JUDGE_2B:
			case E_PLAYER_POSITION.ePP_JUDGE_3B:
				resc = m_LoadAnimatorJudge;
				break;
			case E_PLAYER_POSITION.ePP_JUDGE_H:
				resc = m_LoadAnimatorJudgeCH;
				break;
			default:
				break;
		}

		if (null == resc)
			return false;

		// A loaded asset that is not an animator controller is treated like a missing one, and the
		// object's animator is left unchanged.
		RuntimeAnimatorController animCtrl = resc as RuntimeAnimatorController;
		if (null == animCtrl)
			return false;

		// An Animator component is added when the character has none, so a controller can always
		// be assigned.
		Animator animator = goPlayer.GetComponent<Animator>();
		if (null == animator)
		{
			animator = goPlayer.AddComponent<Animator>();
		}

		animator.runtimeAnimatorController = animCtrl;

		return true;
	}

	public void ResetPosition(Player player)
	{
		// Resets only the facing of fielders and leaves their position. The batter and runners are
		// moved to their default spots first.
		switch (player.playerRole)
		{
			case E_PLAYER_POSITION.ePP_P:
			case E_PLAYER_POSITION.ePP_C:
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_SS:
			case E_PLAYER_POSITION.ePP_LF:
			case E_PLAYER_POSITION.ePP_CF:
			case E_PLAYER_POSITION.ePP_RF:
				// Fielders turn toward the world origin.
				player.LookAt(Vector3.zero);
				break;
			// The batter faces +z, toward (0, 0, 100).
			case E_PLAYER_POSITION.ePP_BATTER:
				player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand));
				player.LookAt(new Vector3(0, 0f, 100f));
				break;
			// Each runner faces the base behind him: the runner on 1B faces home, on 2B faces 1B,
			// on 3B faces 2B.
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
				player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand));
				player.LookAt(Utility.GetBasePos(BaseType.Base_H));
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
				player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand));
				player.LookAt(Utility.GetBasePos(BaseType.Base_1));
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand));
				player.LookAt(Utility.GetBasePos(BaseType.Base_2));
				break;
		}
	}

	private Transform GetPlayerParents(E_PLAYER_POSITION eRole, bool bHome = false)
	{
		GameObject goCheck = null;
		// Picks the scene root by role: team roots for players, "[JUDGE]" for judges and "[COACH]"
		// for coaches. bHome only matters for player roles. GameObject.Find runs on every call.
		switch (eRole)
		{
			case E_PLAYER_POSITION.ePP_P:
			case E_PLAYER_POSITION.ePP_C:
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_SS:
			case E_PLAYER_POSITION.ePP_LF:
			case E_PLAYER_POSITION.ePP_CF:
			case E_PLAYER_POSITION.ePP_RF:
			case E_PLAYER_POSITION.ePP_BATTER:
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				goCheck = bHome ? GameObject.Find("[_HOME]") : GameObject.Find("[_AWAY]");
				break;
			case E_PLAYER_POSITION.ePP_JUDGE_H:
			case E_PLAYER_POSITION.ePP_JUDGE_1B:
			case E_PLAYER_POSITION.ePP_JUDGE_2B:
			case E_PLAYER_POSITION.ePP_JUDGE_3B:
				goCheck = GameObject.Find("[JUDGE]");
				break;
			case E_PLAYER_POSITION.ePP_COACH_1B:
			case E_PLAYER_POSITION.ePP_COACH_3B:
				goCheck = GameObject.Find("[COACH]");
				break;
			default:
				break;
		}
		if (null != goCheck)
		{
			return goCheck.transform;
		}

		return null;
	}

	#endregion CreatePlayer Update

	#region BallEvent

	/// <summary>
	/// 투수 투구 시작
	/// </summary>
	public void OnPitcherThrow(Player pitcher)
	{
		// Advances only from ThrowStart to Throw, so a Throw animation event in any other state
		// does nothing. The pitcher argument is not used.
		if (gameMgr.GetGameState() == StateType.ThrowStart)
		{
			gameMgr.SetGameState(StateType.Throw, true);
		}
	}

	/// <summary>
	/// 타격
	/// </summary>
	public void HitBall(Player batter)
	{
		// Runs from the Hit animation event. Nothing happens unless OnSwing or OnBunt recorded
		// contact, and a hit-by-pitch takes no ball flight.
		if (!gameInfo.isHit || gameInfo.isHitByPitch)
		{
			return;
		}

		// Rebuilds the live ball from the gameInfo fields OnSwing or OnBunt wrote, after their
		// trial run was undone by ResetPhysics.
		ballMgr.OnHit(gameInfo.hitPos);
		ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce,
							gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

		if (ballMgr.ballPhysics != null)
		{
			// For a homerun, the distance is measured where the trajectory comes back to height 0,
			// with y zeroed so only the ground-plane distance counts. Other hits use the first
			// recorded impact point.
			if (gameInfo.hitResult == HitResult.Homerun)
			{
				float fZeroTime = 0.0f;
				Vector3 posZero = ballMgr.ballPhysics.GetYPos(0, 0.0f, out fZeroTime);
				posZero.y = 0.0f;
				gameInfo.impactDistance = posZero.magnitude;
			}
			else
			{
				gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
			}
		}

		// Animator flags, runner reactions and the judge trigger are skipped during homerun
		// presentation, but the game state change below still runs.
		if (!gameMgr.isHomerun)
		{
			Player player = GetPlayer(E_PLAYER_POSITION.ePP_P);
			if (player != null)
			{
				player.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit == true ? 1 : 0);
			}

			player = GetPlayer(E_PLAYER_POSITION.ePP_C);
			if (player != null)
			{
				player.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit == true ? 1 : 0);
			}

			if (!gameInfo.isHit)
			{
				// 타구 결과 후 루타닝 판정에 따른 행동 수정 (이전에는 루타닝 판정에 관계없이 상황 판단 중 상태로 바꾸어 뛰기도 하지 않았음)
				runnerMgr.SetRunnerActionState(E_PLAYER_POSITION.TOTAL, AttackStatus.returnbase, false, false);
			}

			// The catching fielder is cleared so that the defense AI can choose one for this ball.
			catchPlayer = E_PLAYER_POSITION.ePP_NONE;
			// The runner manager reacts to the hit and foul flags together with the defense AI's
			// judgment taken at the moment of contact.
			runnerMgr.OnHitRunnerState(gameInfo.isHit, gameInfo.isFoul, defenseAIMgr.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnHit, HITBALL_CATCH_TYPE.None));

			// Slot 0 is the home-plate judge; his tHit trigger plays when a ball is struck.
			if (m_PlayerJudge[0] != null)
			{
				m_PlayerJudge[0].parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tHit.ToString(), false, 0);
			}
		}

		// The Hit state is set for every contact that reaches this point, and the defense AI
		// starts playing and prepares its error ball.
		gameMgr.SetGameState(StateType.Hit, true);
		gameMgr.defenseAIMgr.SetPlay(true);
		gameMgr.defenseAIMgr.CreateErrorBall();
	}

	/// <summary>
	/// 번트
	/// </summary>
	public void OnBunt()
	{
		// A bunt is processed only while ballMgr.ballType is Curve; any other ball type makes the
		// input do nothing.
		if (ballMgr.ballType != BallType.Curve)
		{
			// 번트 시도해서 커브 구종 아니면 취소다. (버그 3530 관련)
			return;
		}

		// Contact starts as false, so every early return below leaves the attempt counted as a
		// swing without a hit.
		gameInfo.isHit = false;
		gameInfo.isSwing = true;

		// Hit-by-pitch is checked before contact; it writes the report and stops, so no bunt ball
		// is made.
		gameInfo.isHitByPitch = CheckHitByPitch();
		if (gameInfo.isHitByPitch)
		{
			SetHitReport();
			return;
		}

		// 스윙 타이밍 계산.
		float fSplineTiming = Singleton<GameGlobal>.Inst.buntTiming / gameInfo.ballSpeed;
		// The bunt timing is divided by ball speed to turn it into a spline offset. Example:
		// buntTiming 0.1 at ballSpeed 40 adds 0.0025 to the current hitRatio. The ball's spline
		// position there is the contact point, and ballSpeed must be non-zero.
		Vector3 vecContactPos = ballMgr.splineBall.FindPosition( gameInfo.hitRatio + fSplineTiming);

		// 배팅 존 계산. (기계식에서는 타자 역할이 하는 거임)
		float fContactDistance = Mathf.Abs(vecContactPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1));
		// Contact depth is the distance from contact z to one unit short of the throw distance.
		// Ratio places it between the zone start and end; the check below counts only 0..1 as
		// inside.
		float fContactZoneStart = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
		float fContactZoneEnd = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
		float fBattingZoneDistanceRatio = Match.Utility.Ratio(fContactZoneStart, fContactZoneEnd, fContactDistance);

		// A right-handed pitcher selects the batter's B_ContactR stat, a left-handed one
		// B_ContactL.
		float fContect = m_PlayerBatter.playerStatus.GetStatus(m_PlayerPitcher.isLeftHand == false ? PlayerStatusType.B_ContactR : PlayerStatusType.B_ContactL);

		// 번트 후보 구역 계산.
		float fBattingZoneSizeH = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Width);
		float fBattingZoneSizeV = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Height);
		float fBattingZoneCenterV = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_PosY);
		// The bunt zone is centered on x = 0 with its bottom edge at CatcherMotionZone_PosY.
		// Rect.Contains with a Vector3 only tests x and y.
		Rect rectBattingZone = new Rect(-fBattingZoneSizeH * 0.5f, fBattingZoneCenterV, fBattingZoneSizeH, fBattingZoneSizeV);

		// Too early, too late or outside the zone is a missed bunt: it only logs, and isHit stays
		// false.
		if (fBattingZoneDistanceRatio < 0.0f || 1.0f < fBattingZoneDistanceRatio || rectBattingZone.Contains(vecContactPos) == false)
		{
			Debug.Log("번트 헛스윙 : " + fBattingZoneDistanceRatio);
			return;
		}

		// 번트 각도, 파워 계산.
		float fLHValue = 0.0f, fLRValue = 0.0f, fPower;

		// One 0..100 roll chooses among three angle bands whose widths grow or shrink with
		// contact. Example: foul band 20 and line band 30 give foul below 20, line from 20 to 50,
		// and infield otherwise.
		float fChance = UnityEngine.Random.Range(0.0f, 100.0f);
		// Contact is normalized between the global status limits; Mathf.Lerp clamps that factor to
		// 0..1.
		float fConvert = Match.Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, fContect);

		float fFoulChance = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMin),
										GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMax),
										fConvert);
		float fLineChance = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMin),
										GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMax),
										fConvert);

		// The Normal bunt type reads the LeftBunt angle pair and any other type the RightBunt
		// pair; each pair bounds the random direction below.
		if (gameInfo.buntType == BuntType.Normal)
		{
			if (fChance < fFoulChance)
			{
				fLHValue = GameConfigTBL.GetData(GameConfigType.LeftBuntLFoulDegree);
				fLRValue = GameConfigTBL.GetData(GameConfigType.LeftBuntRFoulDegree);
			}
			else if (fChance < fFoulChance + fLineChance)
			{
				fLHValue = GameConfigTBL.GetData(GameConfigType.LeftBuntLLineDegree);
				fLRValue = GameConfigTBL.GetData(GameConfigType.LeftBuntRLineDegree);
			}
			else
			{
				fLHValue = GameConfigTBL.GetData(GameConfigType.LeftBuntLInfieldDegree);
				fLRValue = GameConfigTBL.GetData(GameConfigType.LeftBuntRInfieldDegree);
			}

		}
		else
		{
			if (fChance < fFoulChance)
			{
				fLHValue = GameConfigTBL.GetData(GameConfigType.RightBuntLFoulDegree);
				fLRValue = GameConfigTBL.GetData(GameConfigType.RightBuntRFoulDegree);
			}
			else if (fChance < fFoulChance + fLineChance)
			{
				fLHValue = GameConfigTBL.GetData(GameConfigType.RightBuntLLineDegree);
				fLRValue = GameConfigTBL.GetData(GameConfigType.RightBuntRLineDegree);
			}
			else
			{
				fLHValue = GameConfigTBL.GetData(GameConfigType.RightBuntLInfieldDegree);
				fLRValue = GameConfigTBL.GetData(GameConfigType.RightBuntRInfieldDegree);
			}
		}

		// LR
		float fCrossX = Match.Utility.Ratio(-fBattingZoneSizeH, fBattingZoneSizeH, vecContactPos.x);
		// The direction is a random value between the two band angles chosen above.
		fLRValue = UnityEngine.Random.Range(fLHValue, fLRValue);

		// LH
		float fCrossY = Match.Utility.Ratio(fBattingZoneCenterV, fBattingZoneSizeV, vecContactPos.y);
		// Height angle comes from the BuntZone LO..HI lerp plus a random offset of up to
		// BuntZone_Height_Degree_OFFSET.
		fLHValue = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_LO),
							  GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_HI), fCrossX);
		fLHValue += UnityEngine.Random.Range(0.0f, GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_OFFSET));

		// 파워
		fPower = UnityEngine.Random.Range(GameConfigTBL.GetData(GameConfigType.Bunt_Power_Min), GameConfigTBL.GetData(GameConfigType.Bunt_Power_Max));

		// An active game force can cancel the bunt (leaving isHit false) or replace position,
		// angles and force with scripted values.
		if (gameMgr.gameForce.isActive)
		{
			if (gameMgr.gameForce.hitForce.isHitMiss) return;

			if (gameMgr.gameForce.hitForce.isForceHit)
			{
				vecContactPos = gameMgr.gameForce.hitForce.hitPosition;
				fLHValue = gameMgr.gameForce.hitForce.LHValue;
				fLRValue = gameMgr.gameForce.hitForce.LRValue;
				fPower = gameMgr.gameForce.hitForce.hitForce;
			}
		}

		// 결과
		gameInfo.hitPos = vecContactPos;
		// Bunts never slice; the slice fields are zeroed explicitly.
		gameInfo.LHValue = fLHValue;
		gameInfo.LRValue = fLRValue;
		gameInfo.hitForce = fPower;
		gameInfo.isHit = true;
		gameInfo.isAttackThrowEnd = true;
		gameInfo.hitSlice = false;
		gameInfo.sliceAngle = 0f;
		gameInfo.slicePoint = 0f;

		// A trial flight gives the impact distance and the foul check for the report. ResetPhysics
		// then undoes it, and HitBall builds the real ball later.
		ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, false, 0f, 0f);

		if (ballMgr.ballPhysics != null)
		{
			gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
		}
		gameInfo.isFoul = CheckFoulBall(0);

		SetHitReport();
		ballMgr.ResetPhysics();
	}

	/// <summary>
	/// 스윙
	/// </summary>
	public void OnSwing(Vector2 indicatorPos)
	{
		// Swings are gated on the Curve ball type, like bunts.
		if (ballMgr.ballType != BallType.Curve)
		{
			// 스윙 시도해서 커브 구종 아니면 취소다. (버그 3241 관련)
			return;
		}

		// Contact starts as false, so every early return below counts as a swing and miss.
		gameInfo.isHit = false;
		gameInfo.isSwing = true;

		// 몸에 맞는 공
		gameInfo.isHitByPitch = CheckHitByPitch();

		// When a scripted pitch is active, its hit-by-pitch flag replaces the computed one, in
		// either direction.
		if (gameMgr.gameForce.isActive)
		{
			gameInfo.isHitByPitch = gameMgr.gameForce.pitchForce.isHitByPitch;
		}

		if (gameInfo.isHitByPitch)
		{
			SetHitReport();
			return;
		}

		// 스윙 타이밍 계산.
		float fSplineTiming = Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed;
		// Contact point lies hitMotionTime / ballSpeed further along the pitch spline than the
		// current hitRatio.
		Vector3 vecContactPos = ballMgr.splineBall.FindPosition(gameInfo.hitRatio + fSplineTiming);

		// 배팅 존 계산. (기계식에서는 타자 역할이 하는 거임)
		float fContactDistance = Mathf.Abs(vecContactPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1.0f));
		float fContactZoneStart = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
		float fContactZoneEnd = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
		// Ratio places the contact depth in the strike zone; 0..1 counts as inside.
		float fBattingZoneDistanceRatio = Match.Utility.Ratio(fContactZoneStart, fContactZoneEnd, fContactDistance);

		// Contact uses the stat for the pitcher's hand; batting eye and power shape the angles and
		// force below.
		float fContact = m_PlayerBatter.playerStatus.GetStatus(m_PlayerPitcher.isLeftHand == false ? PlayerStatusType.B_ContactR : PlayerStatusType.B_ContactL);
		float fBattingEye = m_PlayerBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye);  // 타구에 대한 공의 움직임에 대한 영향을 받지 않는 정도. 높을수록 좋음.

		float fPower = m_PlayerBatter.playerStatus.GetStatus(PlayerStatusType.B_Power);


		// Swing timing is recorded before the miss checks, so it is stored even for a miss.
		gameInfo.swingTiming = GameUtil.ConvertTiming(fBattingZoneDistanceRatio);

		// Auto-tracking and AI batters test contact with the maximum stat around the strike zone
		// center, and indicatorPos is replaced with that center, so later offsets are measured
		// from it. Manual batters use their own contact stat and their indicator.
		if (gameMgr.isAutoTracking || attackTeam.isAI)
		{
			gameInfo.isContactMiss = !aiPlayerFunc.CheckContactBoxExtInside(Singleton<GameGlobal>.Inst.maxStatusLimit, vecContactPos, Utility.strikeZoneCenter);
			gameInfo.hitIndicatorPos = gameInfo.pitchPos;

			indicatorPos = Utility.strikeZoneCenter;
		}
		else
		{
			gameInfo.isContactMiss = !aiPlayerFunc.CheckContactBoxExtInside(fContact, vecContactPos, indicatorPos);
		}

		// The miss checks are skipped only when a game force is active and the batter is AI. In
		// every other case, a swing outside the zone or a contact miss returns with no hit.
		if (!gameMgr.gameForce.isActive || !attackTeam.isAI)
		{
			// 배팅 존 안에 없으면 헛 스윙이다.
			if (fBattingZoneDistanceRatio < 0.0f || 1.0f < fBattingZoneDistanceRatio || gameInfo.isContactMiss)
			{
				return;
			}

			// AI batters also get a separate random miss chance against the current pitcher.
			if (attackTeam.isAI && aiPlayerFunc.CalcAIContactMiss(pitcher))
			{
				return;
			}
		}

		// True when beginner care below has already chosen the result, which skips the normal
		// angle and force calculation.
		bool isForceHit = false;

		float fLHValue = 0.0f;
		float fLRValue = 0.0f;
		float fHitForce = 0.0f;

		float modifyMinusHitVariableRatio = 0.0f;  // 타격 가변 파워 수정 비율 (대각선)

		#region 초보자 케어 관련 결과값 적용
		// Beginner care applies in games 1 through BeginnerCareGameNumber; playCount 0 or above
		// that number skips it.
		int beginnerCareGameNo = GameCommonTBL.GetData(GameCommonData.BeginnerCareGameNumber);
		if (gameMgr.playCount > 0 && gameMgr.playCount <= beginnerCareGameNo)
		{
			// When the local player's team bats and is tied or behind, a forced hit may be rolled.
			// When the other team bats, a forced out may be rolled instead.
			if (attackTeam.isMyTeam)
			{
				// 현재 클라 기준 점수차 계산
				int realScoreDiff = gameMgr.awayTeam.isMyTeam ? gameInfo.awayScore - gameInfo.homeScore : gameInfo.homeScore - gameInfo.awayScore;
				// The score difference is taken from the local player's side: a negative or zero
				// value means tied or behind.
				if (realScoreDiff <= 0)
				{
					// 공격하는 상황이면서 점수차가 동점이거나 뒤처져 있으면 안타 판정 시도
					int gameCountPer1st = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumber1st);
					int gameCountPerEnd = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumberEnd);

					// The chance moves from the first-game to the end-game value as games are
					// played. Example: values 50 and 10 over 10 games give 30 percent at playCount
					// 5.
					float calcGameCount = Mathf.Lerp(gameCountPer1st, gameCountPerEnd, (float)gameMgr.playCount / (float)beginnerCareGameNo);
					if (Utility.CheckRandomPer100(calcGameCount))
					{
						BeginnerCareData hitData = BeginnerCareTBL.GetRandomData(ForcedType.Hit);

						fLHValue = hitData.degreeY;
						fLRValue = hitData.degreeX;
						fHitForce = hitData.hitForce;
						isForceHit = true;
					}
				}
			}
			else
			{
				// 방어하는 상황이면 아웃 판정 시도
				int gameCountPer1st = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumber1st);
				int gameCountPerEnd = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumberEnd);

				// Same game-count blend as for forced hits, using the forced-out values.
				float calcGameCount = Mathf.Lerp(gameCountPer1st, gameCountPerEnd, (float)gameMgr.playCount / (float)beginnerCareGameNo);
				if (Utility.CheckRandomPer100(calcGameCount))
				{
					BeginnerCareData hitData = BeginnerCareTBL.GetRandomData(ForcedType.Out);

					fLHValue = hitData.degreeY;
					fLRValue = hitData.degreeX;
					fHitForce = hitData.hitForce;
					isForceHit = true;
				}
			}
		}
		#endregion

		// Without a beginner-care result, the angles come from where and when the bat met the
		// ball.
		if (isForceHit == false)
		{
			float crossTimingByStrikeZone = 0;
			float fSwingHitForce = 0.0f;
			float crossXByStrikeZone = 0;
			float crossYByStrikeZone = 0;
			float fMustHitXOffset = 0.0f;
			float fMustHitYOffset = 0.0f;

			// The tolerance that maps offsets to the -1..1-style cross values: for auto-tracking
			// and AI batters it is the strike zone size times BattingZone_Size, and for manual
			// batters it comes from the contact stat.
			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				fMustHitXOffset = Utility.strikeZoneSize.width * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
				fMustHitYOffset = Utility.strikeZoneSize.height * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
			}
			else
			{
				fMustHitXOffset = fMustHitYOffset = Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax), GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin), fContact);
			}

			// Timing ratio 0..1 becomes -1..1. Example: 0.75 gives 0.5 and 0.5 gives 0.
			crossTimingByStrikeZone = fBattingZoneDistanceRatio * 2.0f - 1.0f;
			// Offsets are doubled relative to the tolerance. Example: contact 0.1 right of the
			// indicator with tolerance 0.4 gives crossX 0.5.
			crossXByStrikeZone = (vecContactPos.x - indicatorPos.x) / fMustHitXOffset * 2;
			crossYByStrikeZone = (vecContactPos.y - indicatorPos.y) / fMustHitYOffset * 2;

			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				float extMinContactStat = GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMax);
				float extMaxContactStat = GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMin);
				float ballTrackingRatio = Utility.CalcStatus(extMinContactStat, extMaxContactStat, fBattingEye);
				// Batting eye pulls the vertical cross value toward 0.5. Example: crossY 1.5 with
				// tracking ratio 0.4 becomes 1.5 - 1.0 * 0.4 = 1.1.
				crossYByStrikeZone = crossYByStrikeZone - (crossYByStrikeZone - 0.5f) * ballTrackingRatio;
			}

			// Direction uses timing, contact, horizontal offset and batter side; height uses
			// batting eye, contact and vertical offset.
			fLRValue = aiPlayerFunc.CalcContactZoneOutLRHitAngle(0, vecContactPos, crossTimingByStrikeZone, fContact, crossXByStrikeZone, m_PlayerBatter.isLeftHand);
			fLHValue = aiPlayerFunc.CalcContactZoneOutLHHitAngle(0, vecContactPos, fBattingEye, fContact, crossYByStrikeZone);

			// 백넷 방향으로 높게 뜬 타구는 확률에 따라 각도를 더한다.
			if (GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Default_Angle) < Mathf.Abs(fLHValue))
			{
				// Above the default backnet angle, a contact-based chance adds a random extra
				// height angle between the Plus_Angle min and max.
				float fLHRatio = Utility.CalcStatus(GameConfigType.Hit_Foul_Backnet_Protage_Contact_Max, GameConfigType.Hit_Foul_Backnet_Protage_Contact_Min, fContact);
				bool isPlus = Utility.CheckRandomPer100(fLHRatio);

				if (isPlus)
				{
					float fLHMaxAngle = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Max);
					float fLHMinAngle = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Min);

					fLHValue += UnityEngine.Random.Range(fLHMinAngle, fLHMaxAngle);
				}
			}


			// 타격힘 변경
			float fHitPowerMax = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);
			// Both bounds start from the same base force. Contact lowers the upper one and power
			// raises the lower one, so a better batter narrows the random range.
			float fHitPowerMin = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);
			// Auto-tracking and AI batters use the Zone variables. Manual batters use the Manual
			// variables and are also scaled by how central the contact was.
			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				fHitPowerMax -= Utility.CalcStatus(0, GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Variable), fContact);
				fHitPowerMin += Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Zone_Power_Variable), 0, fPower);
			}
			else
			{
				fHitPowerMax -= Utility.CalcStatus(0, GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Variable), fContact);
				fHitPowerMin += Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_Variable), 0, fPower);

				float fTempX = Mathf.Abs(crossXByStrikeZone);
				float fTempY = Mathf.Abs(crossYByStrikeZone);

				// The zone factor comes from the mean absolute offset. Example: crossX 0.4 and
				// crossY 0.2 give 0.3 of the way from the center to the outskirt value, clamped by
				// Mathf.Lerp.
				float fTempZone = (fTempX + fTempY) * 0.5f;
				fTempZone = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Center), GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Outskirt), fTempZone);

				fHitPowerMax *= fTempZone;
				fHitPowerMin *= fTempZone;
			}

			// 타구 속도 랜덤
			fSwingHitForce = UnityEngine.Random.Range(fHitPowerMax, fHitPowerMin);

			// 각도에따른 파워 업다운
			float fMinHit = 0.0f;
			// Height angles inside a configured band change the force by a percentage: the minus
			// band is scaled by power, and the plus band, tested only outside the minus band, by
			// contact.
			float fMaxHit = 0.0f;

			// 대각선 - 값
			if (gameMgr.isAutoTracking || attackTeam.isAI)
			{
				fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Min);
				fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Max);
				if ((fMinHit < fLHValue && fLHValue < fMaxHit) == true)
				{
					// Example of the band mapping: a height angle halfway through the band gives a
					// modify value halfway between the band's modify min and max.
					float fRatio = Utility.Ratio(fMinHit, fMaxHit, fLHValue);

					fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Min);
					fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Max);
					modifyMinusHitVariableRatio = Mathf.Lerp(fMinHit, fMaxHit, fRatio);

					float fVariableRatio = Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max, GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min, fPower);
					modifyMinusHitVariableRatio *= fVariableRatio;

				}
				else
				{
					// 대각선 + 값
					fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Min);
					fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Max);
					if ((fMinHit < fLHValue && fLHValue < fMaxHit) == true)
					{
						float fRatio = Utility.Ratio(fMinHit, fMaxHit, fLHValue);

						fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Min);
						fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Max);
						modifyMinusHitVariableRatio = Mathf.Lerp(fMinHit, fMaxHit, fRatio);

						float fVariableRatio = Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max, GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min, fContact);
						modifyMinusHitVariableRatio *= fVariableRatio;
					}
				}
			}
			else
			{
				fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Min);
				fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Max);
				if ((fMinHit < fLHValue && fLHValue < fMaxHit) == true)
				{
					float fRatio = Utility.Ratio(fMinHit, fMaxHit, fLHValue);

					fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Min);
					fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Max);
					modifyMinusHitVariableRatio = Mathf.Lerp(fMinHit, fMaxHit, fRatio);

					float fVariableRatio = Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max, GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min, fPower);
					modifyMinusHitVariableRatio *= fVariableRatio;

				}
				else
				{
					// 대각선 + 값
					fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Min);
					fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Max);
					if ((fMinHit < fLHValue && fLHValue < fMaxHit) == true)
					{
						float fRatio = Utility.Ratio(fMinHit, fMaxHit, fLHValue);

						fMinHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Min);
						fMaxHit = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Max);
						modifyMinusHitVariableRatio = Mathf.Lerp(fMinHit, fMaxHit, fRatio);

						float fVariableRatio = Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max, GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min, fContact);
						modifyMinusHitVariableRatio *= fVariableRatio;
					}
				}
			}


			// 곱셈으로 적용
			if (0.0f != modifyMinusHitVariableRatio)
			{
				// The modify value is a percentage. Example: -10 multiplies the force by 0.9 and
				// 15 by 1.15.
				fSwingHitForce *= (100.0f + modifyMinusHitVariableRatio) / 100.0f;
			}

			// 투수가 패널티 받는 부분
			PlayerPitchStat pitchSTAT = pitcher.playerStatus.GetPitch(gameInfo.pitchID);
			// All force below, including the final fHitForce, depends on this pitch's stats;
			// without them fHitForce keeps its initial 0.
			if (pitchSTAT != null)
			{
				float arg_reduceHitPowerByLastMove = 0.0f;
				float arg_resultPlayerReleaseReduceByLastMove = 0.0f;
				float arg_playerEffortReduceByLastMove = 0.0f;

				// The pitcher's late-movement penalty applies only to pitches outside the strike
				// zone; otherwise the three adjustments stay 0.
				if (GameUtil.IsStrike(ballMgr.splineZeroPos) == false)
				{
					aiPlayerFunc.HitPenalty(pitchSTAT, ballMgr.splineZeroPos, fSwingHitForce, fBattingEye, out arg_reduceHitPowerByLastMove, out arg_playerEffortReduceByLastMove, out arg_resultPlayerReleaseReduceByLastMove);
				}

				// The penalty shifts both angles and reduces force by a fraction: 0.2 leaves 80
				// percent.
				fLRValue += arg_resultPlayerReleaseReduceByLastMove;
				fLHValue += arg_playerEffortReduceByLastMove;
				fSwingHitForce *= 1.0f - arg_reduceHitPowerByLastMove;

				// 임팩트 좌표 - 타이밍에 따른 감쇠
				fSwingHitForce *= 1.0f - crossTimingByStrikeZone / GameConfigTBL.GetData(GameConfigType.Hit_Timing_Power_Variable);

				// 임팩트 파워 - 투수 구위에 따른 배팅
				float fPitchPower = pitchSTAT.power;

				// Timing scales force by 1 - crossTiming / Hit_Timing_Power_Variable. Example:
				// crossTiming 0.5 with 10 gives 0.95, and -0.5 gives 1.05.
				float fMin = 0.0f;
				float fMax = 0.0f;

				// Each release type has a percent range, blended by releaseRate and multiplied by
				// 0.01 to make a factor. Example: 90..110 at rate 0.5 leaves pitch power
				// unchanged. Any other release value leaves both bounds 0, so pitch power becomes
				// 0.
				switch (gameInfo.pitchRelease)
				{
					case PitchRelease.Normal:
						{
							fMin = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Min);
							fMax = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Max);
						}
						break;
					case PitchRelease.Power:
						{
							fMin = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Min);
							fMax = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Max);
						}
						break;
					case PitchRelease.Best:
						{
							fMin = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Min);
							fMax = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Max);
						}
						break;
					case PitchRelease.Fail:
						{
							fMin = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Min);
							fMax = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Max);
						}
						break;
				}

				fPitchPower *= Mathf.Lerp(fMin, fMax, gameInfo.releaseRate) * 0.01f;

				// The final exit force combines the batter's hit parameter set, the adjusted pitch
				// power, the swing force, the contact point and contact.
				fHitForce = aiPlayerFunc.CalcHitPower(m_PlayerBatter.hitParamID, fPitchPower, fSwingHitForce, vecContactPos, fContact);
			}
		}

		// An active game force can still cancel the swing here or replace every result value with
		// scripted ones.
		if (gameMgr.gameForce.isActive)
		{
			if (gameMgr.gameForce.hitForce.isHitMiss)
			{
				// 스윙 불발
				return;
			}

			if (gameMgr.gameForce.hitForce.isForceHit)
			{
				vecContactPos = gameMgr.gameForce.hitForce.hitPosition;
				fLHValue = gameMgr.gameForce.hitForce.LHValue;
				fLRValue = gameMgr.gameForce.hitForce.LRValue;
				fHitForce = gameMgr.gameForce.hitForce.hitForce;
				gameInfo.isSwing = true;
				gameInfo.aiBunt = false;
			}
		}

		// 결과 점검
		gameInfo.hitPos = vecContactPos;
		// From here on the result is a hit, and the trial flight below is computed from these
		// stored values.
		gameInfo.LHValue = fLHValue;
		gameInfo.LRValue = fLRValue;
		gameInfo.hitForce = fHitForce;
		gameInfo.isHit = true;
		gameInfo.isAttackThrowEnd = true;
		// Every swing hit slices; the angle comes from the launch angles, force and batter side,
		// and the slice start comes from force alone.
		gameInfo.hitSlice = true;   // 모든 타구에 슬라이스가 들어가 준다.
		gameInfo.sliceAngle = PhysicsUtil.CalculateHitBallSliceValue(gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, m_PlayerBatter.isLeftHand);
		gameInfo.slicePoint = PhysicsUtil.CalculateHitBallSliceTimeRate(gameInfo.hitForce);

		// A height angle above 90 sends the ball back over the batter, so the direction is
		// mirrored to keep it in front. Example: LH 95 and LR 20 become LR -20, and LR 100 becomes
		// -80.
		if (90f < gameInfo.LHValue)
		{
			if (90f < gameInfo.LRValue)
			{
				// 드물게 타격 각도 보정해 주기 때문에 발생하는 현상이다. 덜 날아가더라도 플 방향이 우중간 쪽은 아님.
				gameInfo.LRValue -= 180f;
			}
			else if (gameInfo.LRValue < -90f)
			{
				// 아마 있을 리는 없는데 혹시 몰라 넣어 둠. 좌중간 쪽으로 가지만 쳐서 폴 정도는 아님.
				gameInfo.LRValue += 180f;
			}
			else
			{
				// 핵심 처리 : 좌중간 쪽으로 쳐서 폴 방향인 상황. (LR 두 방향은 비슷하나 LH 값이 좌중간, 우중간 방향 분계선을 넘어섬)
				// 타구가 바로 튀어서 공 쪽으로 다가오는 상황을 완벽하게 방지한다.
				gameInfo.LRValue *= -1.0f;
			}
		}

		// Scripted hits fly straight, so their slice is cleared.
		if (gameMgr.gameForce.isActive)
		{
			// 연출용 강제 타구일 때 슬라이스 빼기
			gameInfo.sliceAngle = 0f;
			gameInfo.slicePoint = 0f;
		}

		// 타격 물리 시뮬레이션.
		ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce,
							gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

		// The trial flight gives the impact distance and the foul flag, which the fence play and
		// the report below rely on.
		if (ballMgr.ballPhysics != null)
		{
			gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
		}
		gameInfo.isFoul = CheckFoulBall(0);

		// May swap this trajectory for a staged fence-catch one before the report is written.
		CaclForceHomerunFencePlay();

		// The report is written from the final trajectory, and ResetPhysics undoes the trial
		// flight for HitBall to rebuild.
		SetHitReport();
		ballMgr.ResetPhysics();
	}

	/// <summary>
	/// Over-the-fence fair hits may be turned into staged fence plays: a catch, a failed try or a
	/// give-up by the outfield. It is skipped in homerun modes, for scripted hits and for fouls.
	/// </summary>
	public void CaclForceHomerunFencePlay()
	{
		if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby ||
			gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
		{
			return;
		}

		if (gameMgr.gameForce.isActive)
		{
			// 연출 강제 타구는 구장 보간 처리 하지 않음.
			return;
		}

		if (gameInfo.isFoul)
		{
			return;
		}

		int checkBoundIdx = 0;
		// Only balls that clear the fence at bounce index 0, which SetHitReport treats as a
		// homerun, qualify.
		if (!ballMgr.ballPhysics.IsOverFence(out checkBoundIdx))
		{
			return;
		}

		if (checkBoundIdx != 0)
		{
			return;
		}

		// The original hit is copied, so the new trajectory can be tested without touching
		// gameInfo.
		Vector3 vecHitPos = gameInfo.hitPos;
		float fLRValue = gameInfo.LRValue;
		float fLHValue = gameInfo.LHValue;
		float fHitForce = gameInfo.hitForce;

		// Three rolls happen in priority order: full catch, then try, then give-up, each checked
		// only if the earlier ones did not trigger. Each is capped per team, and a roll that hits
		// its cap still lets the later rolls run.
		float value = UnityEngine.Random.Range(0.0f, 100.0f);

		bool bHomerunFence = false;
		bool bHomerunFenceTry = false;
		bool bHomerunFenceGiveup = false;

		if (value < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE))
		{
			Debug.LogWarningFormat("강제 펜스 캐치 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", value, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE));

			bHomerunFence = true;

			// In the top of the inning the home team is fielding, so the home counters are
			// checked.
			if (gameInfo.inningType == InningType.Top)
			{
				Debug.LogWarningFormat("강제 펜스 캐치 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
				if(defenseAIMgr.HomeHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT))
				{
					Debug.LogWarningFormat("강제 펜스 캐치 데이터 제한 값에 걸려서 취소");
					bHomerunFence = false;
				}
			}
			else
			{
				Debug.LogWarningFormat("강제 펜스 캐치 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
				if (defenseAIMgr.AwayHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT))
				{
					Debug.LogWarningFormat("강제 펜스 캐치 데이터 제한 값에 걸려서 취소");
					bHomerunFence = false;
				}
			}
		}

		// A fresh roll is made for the try play, separate from the catch roll.
		value = UnityEngine.Random.Range(0.0f, 100.0f);

		if (bHomerunFence == false && value < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE))
		{
			Debug.LogWarningFormat("강제 펜스 캐치(시도만) 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", value, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE));

			bHomerunFenceTry = true;

			if (gameInfo.inningType == InningType.Top)
			{
				Debug.LogWarningFormat("강제 펜스 캐치(시도만) 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
				if (defenseAIMgr.HomeHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT))
				{
					Debug.LogWarningFormat("강제 펜스 캐치(시도만) 데이터 제한 값에 걸려서 취소");
					bHomerunFenceTry = false;
				}
			}
			else
			{
				Debug.LogWarningFormat("강제 펜스 캐치(시도만) 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
				if (defenseAIMgr.AwayHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT))
				{
					Debug.LogWarningFormat("강제 펜스 캐치(시도만) 데이터 제한 값에 걸려서 취소");
					bHomerunFenceTry = false;
				}
			}
		}

		// A fresh roll is made for the give-up play.
		value = UnityEngine.Random.Range(0.0f, 100.0f);

		if (bHomerunFence == false && bHomerunFenceTry == false && value < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE))
		{
			Debug.LogWarningFormat("강제 펜스 캐치(포기) 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", value, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE));

			bHomerunFenceGiveup = true;

			if (gameInfo.inningType == InningType.Top)
			{
				Debug.LogWarningFormat("강제 펜스 캐치(포기) 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
				if (defenseAIMgr.HomeHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT))
				{
					Debug.LogWarningFormat("강제 펜스 캐치(포기) 데이터 제한 값에 걸려서 취소");
					bHomerunFenceGiveup = false;
				}
			}
			else
			{
				Debug.LogWarningFormat("강제 펜스 캐치(포기) 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
				if (defenseAIMgr.AwayHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT))
				{
					Debug.LogWarningFormat("강제 펜스 캐치(포기) 데이터 제한 값에 걸려서 취소");
					bHomerunFenceGiveup = false;
				}
			}
		}

		bool hPlayInsert = false;
		float hHeight = 0f;

		// The kind of play sets the ball's height at the fence: the catch uses
		// FENCE_CATCH_HEIGHT_MIN, the try FENCE_CATCH_HEIGHT_MAX and the give-up FENCE_CATCH_TRY.
		if (bHomerunFence)
		{
			Debug.LogWarningFormat("강제 펜스 캐치 연출 발동");

			hPlayInsert = true;
			hHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN);
		}
		else if (bHomerunFenceTry)
		{
			Debug.LogWarningFormat("강제 펜스 캐치(시도만) 연출 발동");

			hPlayInsert = true;
			hHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MAX);
		}
		else if (bHomerunFenceGiveup)
		{
			Debug.LogWarningFormat("강제 펜스 캐치(포기) 연출 발동");

			hPlayInsert = true;
			hHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY);
		}

		if (hPlayInsert)
		{
			Vector3 outVec = new Vector3();
			// Distance from the hit point to the fence along the hit direction; a zero or negative
			// result leaves the original trajectory.
			float dist = PhysicsUtil.GetFenceImpactDistance(vecHitPos, fLRValue, out outVec);
			if (dist > 0f)
			{
				float minReachTime = float.MaxValue;
				// Finds the quickest arrival at the fence point among LF, CF and RF, which relies
				// on those three enum values being consecutive.
				for (E_PLAYER_POSITION pos = E_PLAYER_POSITION.ePP_LF; pos <= E_PLAYER_POSITION.ePP_RF; ++pos)
				{
					DefenseAI defender = defenseAIMgr.GetDefensePlayer(pos);
					float time = defender.Calc_ReachTime_WithAccelerate(Vector3.Distance(defender.m_Player.GetFootStepPos_YZero(), outVec), -1, -1);
					if (time < minReachTime)
					{
						minReachTime = time;
					}
				}

				// The required height is measured from the hit point with 0.2 added. The flight
				// time is the quickest outfielder's time plus 0.5, and PhysicsUtil solves the
				// launch angle and force for it.
				float height = hHeight - vecHitPos.y + 0.2f;
				PhysicsUtil.CalcDegreeAndVel_ByTime_HitBall(height, dist, minReachTime + 0.5f, out fHitForce, out fLHValue);

				ballMgr.MakeHitBall(vecHitPos, fLHValue, fLRValue, fHitForce, false, 0f, 0f);

				int checkBoundIdx2;
				// The new ball is kept only if it still clears the fence at the same bounce index;
				// only then does the team's counter go up.
				if (ballMgr.ballPhysics.IsOverFence(out checkBoundIdx2) && checkBoundIdx == checkBoundIdx2)
				{
					// 타구 정보 갱신
					gameInfo.hitPos = vecHitPos;
					gameInfo.LHValue = fLHValue;
					gameInfo.LRValue = fLRValue;
					gameInfo.hitForce = fHitForce;
					gameInfo.hitSlice = false;
					gameInfo.sliceAngle = 0f;
					gameInfo.slicePoint = 0f;

					if (ballMgr.ballPhysics != null)
					{
						gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
					}
					gameInfo.isFoul = CheckFoulBall(0);

					// 데이터 반영
					if (bHomerunFence)
					{
						if (gameInfo.inningType == InningType.Top)
						{
							defenseAIMgr.HomeHomerunFenceTryCount++;
							Debug.LogWarningFormat("홈팀 강제 펜스 캐치 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceTryCount);
						}
						else
						{
							defenseAIMgr.AwayHomerunFenceTryCount++;
							Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceTryCount);
						}
					}
					else if (bHomerunFenceTry)
					{
						if (gameInfo.inningType == InningType.Top)
						{
							defenseAIMgr.HomeHomerunFenceFailCount++;
							Debug.LogWarningFormat("홈팀 강제 펜스 캐치(시도만) 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceFailCount);
						}
						else
						{
							defenseAIMgr.AwayHomerunFenceFailCount++;
							Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치(시도만) 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceFailCount);
						}
					}
					else if (bHomerunFenceGiveup)
					{
						if (gameInfo.inningType == InningType.Top)
						{
							defenseAIMgr.HomeHomerunFenceGiveupCount++;
							Debug.LogWarningFormat("홈팀 강제 펜스 캐치(포기) 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceGiveupCount);
						}
						else
						{
							defenseAIMgr.AwayHomerunFenceGiveupCount++;
							Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치(포기) 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceGiveupCount);
						}
					}
				}
				else
				{
					// A new ball that falls short is discarded, and the physics is rebuilt from
					// the stored hit values so that impact distance and foul flag match them
					// again.
					Debug.LogWarningFormat("강제 펜스 연출을 위해 생성한 타구가 실제로 펜스를 넘어가지 않아서 취소.");
					ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, false, 0f, 0f);

					if (ballMgr.ballPhysics != null)
					{
						gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
					}
					gameInfo.isFoul = CheckFoulBall(0);
				}
			}
		}
	}

	public void Pre_Calculate_Defense(bool bBuntDefense = false)
	{
		// Only for hits, and not in homerun modes, where defense is not planned.
		if (!gameInfo.isHit)
		{
			return;
		}

		if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby ||
			gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
		{
			return;
		}

		// 타격 서스팬드 객체화.
		ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce,
							gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

		// The defense plan is skipped only for a foul that lands beyond the infield distance with
		// a runner on third and an out count other than 2; every other hit gets a scenario.
		if (GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) == null || 
			gameInfo.isFoul == false || gameInfo.impactDistance < Singleton<GameGlobal>.Inst.inFieldDistance ||
			gameInfo.outCount == 2)
		{
			gameMgr.defenseAIMgr.MakeDefenseSenario_HitBall(bBuntDefense);
		}

		// The trial ball is undone after planning, leaving the real flight to HitBall.
		ballMgr.ResetPhysics();
	}

	public void OnHit(bool bBunt)
	{
		// Drives the batter animator: fires the bunt or the swing hit trigger, sets bHit, and sets
		// the swing type to match.
		if (bBunt == true)
		{
			m_PlayerBatter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tBuntHit.ToString(), true, 1);
			m_PlayerBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
			m_PlayerBatter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)SwingPattern.Bunt);
		}
		else
		{
			m_PlayerBatter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tHit.ToString(), true, 1);
			m_PlayerBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
			m_PlayerBatter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), (int)SwingPattern.Swing);
		}
	}

	/// <summary> 타구가 파울인지 체크 </summary>
	public bool CheckFoulBall(int checkBoundIdx = 0)
	{
		// With no ball physics the ball counts as fair.
		BallPhysics physics = ballMgr.ballPhysics;
		if (physics == null)
		{
			return false;
		}

		float LH = physics.GetLHDegree();
		float LR = physics.GetLRDegree();

		// 펜스에 지정된 본예정 지점에 명중하는 경우 파울 처리.
		BallBounceItem item = physics.GetBallBounceItem(checkBoundIdx);
		// The impact point of the requested bounce is the first candidate landing spot.
		Vector3 HitPos = item.GetImpactPos();

		// 타구가 펜스 양 끝 정반대에 맞고 페어 인정 받는 경우가 있음.
		int fromBase = 0;
		// A ball that clears the fence at index 0 counts as fair at once.
		if (physics.IsOverFence(out fromBase) == true)
		{
			if (fromBase == 0)
			{
				// 타구가 페어 펜스를 넘어감. 홈런으로 간주하기 때문에 파울이 아님.
				return false;
			}
		}

		// 관중석이 뻗어나간 곳에서 타구가 생김. 페어 폴에서 아주 약간 벗어난 음수 값이 검출되기 때문에
		// 이 부분 대응을 위해 기준 거리로 x 좌표를 맞추는 방식을 사용.
		Vector3 vecEnd = Vector3.zero;
		float fStandPos = 0f;		// 기준 거리.
		// Directions beyond ±45 degrees use the first-base distance as the reference; others use
		// whichever is shorter, the first-base distance or the last impact point.
		if (LR < -45 || LR > 45)
		{
			// 일단 우중간 방면 대응은 하되 타구 도착점을 퉁 당겨 주지는 않음.
			fStandPos = Utility.GetBasePos(BaseType.Base_1).magnitude;
		}
		else
		{
			fStandPos = Mathf.Min(Utility.GetBasePos(BaseType.Base_1).magnitude, physics.GetImpactPosition(PhysicsUtil.cfBallImpactCount - 1).magnitude);
		}

		// Landings shorter than the reference are projected outward: the ball's position when it
		// reaches the reference depth (or at the end of its flight) sets the direction from the
		// bounce start, stretched to the reference length.
		float impactMag = Vector3.Distance(Vector3.zero, HitPos);
		if (impactMag < fStandPos)
		{
			// 정식 판정이 대충하는 수준이라도 반드시 시간적으로 존재한 위치를 기반으로 판단하도록 정확도를 올릴 필요가 있음.
			float getZTime = physics.GetZPosTime(fStandPos);
			if (getZTime > 0)
			{
				HitPos = physics.GetPosition(getZTime);
			}
			else
			{
				HitPos = physics.GetPosition(physics.GetLiveTime());
			}
			// 타구가 파울라인 모서리를 건드려서 구장 바깥으로 나가는 타구가 페어지역 전역에서 본예정 될 수 있는 상황. (버그 2275 관련함.)
			vecEnd = HitPos - item.m_v3StartPos;
			vecEnd.Normalize();
			vecEnd *= fStandPos;
			vecEnd += item.m_v3StartPos;
		}
		else
		{
			vecEnd = HitPos;
		}

		// Fair means inside the lines |x| < z. Example: (10, 0, 20) is fair and (25, 0, 20) is
		// foul; a point exactly on a line counts as foul.
		if (Mathf.Abs(vecEnd.x) < vecEnd.z)
		{
			return false;
		}

		return true;
	}

	/// <summary> 몸에 맞은 공인지 체크 </summary>
	public bool CheckHitByPitch()
	{
		// A batter with x > 0 is hit when the ball's x at the zero point lies in 0.48..0.98; any
		// other batter is hit when it lies in -0.98..-0.48. Example: batter on the right, ball at
		// 0.6 is a hit-by-pitch, and at 1.1 is not.
		if (attackTeam.curBatter.GetPosition().x > 0f)
		{
			// 타자가 오른쪽에 있고
			if (ballMgr.splineZeroPos.x >= 0.48f)
			{
				// 공이 오른쪽에 있으면
				if (ballMgr.splineZeroPos.x <= 0.98f)
				{
					// 몸에 맞는 공이다.
					return true;
				}
			}
		}
		else
		{
			// 타자가 왼쪽에 있고
			if (ballMgr.splineZeroPos.x <= -0.48f)
			{
				// 공이 왼쪽에 있으면
				if (ballMgr.splineZeroPos.x >= -0.98f)
				{
					// 몸에 맞는 공이다.
					return true;
				}
			}
		}

		// 몸에 맞는 공 판정 범위 밖에 존재한다.
		return false;
	}

	/// <summary> 적합한 타자 리포트 계산 </summary>
	public void SetHitReport()
	{

		BallPhysics physics = ballMgr.ballPhysics;

		// Without ball physics the previous hitResult is left unchanged.
		if (physics == null)
		{
			// 스윙을 하지 않은 경우 SetHitResult 가 호출되지 않을 것.
			return;
		}

		int checkBoundIdx = 0;
		// Clearing the fence at index 0 is a homerun and at any later index a ground double; a
		// ball that leaves the field after a fair bounce is also a ground double.
		if (physics.IsOverFence(out checkBoundIdx))
		{
			if (checkBoundIdx == 0)
			{
				gameInfo.hitResult = HitResult.Homerun;
			}
			else
			{
				gameInfo.hitResult = HitResult.GroundDouble;
			}
		}
		else if (physics.IsOutSideFenceAfterFair(out checkBoundIdx))
		{
			gameInfo.hitResult = HitResult.GroundDouble;
		}
		else if (gameInfo.isFoul)
		{
			// A foul with the bunt ready and two or more strikes is a bunt out; otherwise it is a
			// plain foul.
			if (gameInfo.isBuntReady && gameInfo.strikeCount >= 2)
			{
				gameInfo.hitResult = HitResult.BuntOut;
			}
			else
			{
				gameInfo.hitResult = HitResult.Foul;
			}
		}
		else if (gameInfo.isHitByPitch)
		{
			gameInfo.hitResult = HitResult.HitByPitch;
		}
		else if (gameInfo.isHit)
		{
			// A hit that fits none of the cases above is recorded as a ground ball; a missed swing
			// that is not a hit-by-pitch leaves hitResult unchanged.
			gameInfo.hitResult = HitResult.GroundBall;
		}
	}
	#endregion BallEvent

	#region Runner Command
	public void ActiveSteal(bool bHold = false)
	{
		// Steal requests for empty bases are cleared first, so the blocking checks below only see
		// real runners.
		Player p1 = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player p2 = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player p3 = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		// 주자가 존재하는지 확인
		if (p1 == null)
		{
			gameInfo.stealInfo.steal1Bto2B = false;
		}
		if (p2 == null)
		{
			gameInfo.stealInfo.steal2Bto3B = false;
		}
		if (p3 == null)
		{
			gameInfo.stealInfo.steal3BtoHome = false;
		}

		#region 홈스틸
		// The lead runner goes first. A hold uses a fixed 0.5 delay instead of the per-base delay.
		if (gameInfo.stealInfo.steal3BtoHome == true)
		{
			runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_3B, true, bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime3BtoHome);
		}
		#endregion

		#region 2루 스틸
		if (gameInfo.stealInfo.steal2Bto3B == true)
		{
			// A runner on 2B cannot steal into an occupied 3B unless that runner also steals; this
			// cancels both the 1B and 2B steals and stops.
			if (p3 != null && gameInfo.stealInfo.steal3BtoHome == false)
			{
				gameInfo.stealInfo.steal1Bto2B = false;
				gameInfo.stealInfo.steal2Bto3B = false;
				return;
			}

			runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_2B, true, bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime2Bto3B);
		}
		#endregion

		#region 1루 스틸
		if (gameInfo.stealInfo.steal1Bto2B == true)
		{
			// Likewise, the 1B steal is dropped when 2B is occupied and that runner is not
			// stealing. Example: runners on 1B and 2B with only the 1B steal requested sends
			// nobody.
			if (p2 != null && gameInfo.stealInfo.steal2Bto3B == false)
			{
				gameInfo.stealInfo.steal1Bto2B = false;
				return;
			}

			runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true, bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime1Bto2B);
		}
		#endregion
	}

	/// <summary> 주자 전진이 모두 완료하여 공격 턴을 종료할 수 있는지 확인 </summary>
	public bool IsEnableTurnEnd()
	{
		// 타임 아웃이 났거나, 모두 아웃된 상태, 또는 주자 중 하나 이상 착지 성공 시에 검출됨.
		if (gameInfo.outCount > 2)
		{
			// Three outs, a hit-by-pitch, or a foul or bunt out end the turn at once, before the
			// runner manager is consulted.
			return true;
		}
		else if (gameInfo.isHitByPitch)
		{
			return true;
		}
		else if (gameMgr.gameInfo.hitResult == HitResult.Foul ||
			gameMgr.gameInfo.hitResult == HitResult.BuntOut)
		{
			// 파울 판정 해석을 썼으면 주자 플레이 해석을 쓰지 말 것.
			return true;
		}

		// 입력하지 않는 시점에서는 자연스럽게 false 일 것.
		if (runnerMgr.IsEnableTurnEnd() == false)
		{
			// Runners still moving keep the turn going.
			return false;
		}

		// When the defense is player-controlled or AI, a ball not held by an infielder, or still
		// in flight as a hit ball, also needs the catch to be done and no throw to be pending.
		if (defenseTeam.isControl == true || defenseTeam.isAI == true)
		{
			DefenseAI defender = defenseAIMgr.GetDefensePlayer(defenseAIMgr.CatchPlayerPosition);
			if (defender == null ||
				defender.IsInFielder == false ||
				ballMgr.ballType == BallType.HitBall)
			{
				// 타구를 다뤘음을 검사하지 않기 때문에 로직을 넣어야 함.
				if (defenseAIMgr.BallCatchDone == false ||
					defenseAIMgr.ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE)
				{
					return false;
				}
			}
		}

		return true;
	}
	#endregion Runner Command

	#region UI, Accessory
	/// <summary>
	/// 심판 아웃 설정
	/// </summary>
	public void JudgeRunnerOut(bool bOut, int nBase, bool isCompete)
	{
		// 삼진일 때는 아웃 판정을 하지 않고 지나간다.
		if (gameInfo.hitResult == HitResult.StrikeOut)
			return;

		// Bases 0 and 4 both go to the home-plate judge. With no judges (homerun modes) nothing
		// happens.
		Judge judge = FindJudgeOnBase(nBase);
		if (judge != null)
		{
			judge.SetOut(bOut, isCompete);
		}
	}

	/// <summary>
	/// 심판 찾기
	/// </summary>
	public Judge FindJudgeOnBase(int nBase)
	{
		switch (nBase)
		{
			// 0 and 4 both stand for home plate; unknown bases return null.
			case 0:
			case 4:
				return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
			case 1:
				return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_1B);
			case 2:
				return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_2B);
			case 3:
				return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_3B);
		}

		return null;
	}

	/// <summary>
	/// 심판판정대기 
	/// </summary>
	public void SetJudgementWait(int nBase)
	{
		// Out-of-range bases, including 4, fall back to the home-plate judge.
		if ((nBase >= 4) || (nBase < 0))
		{
			nBase = 0;
		}

		Judge judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H + nBase);
		if (judge != null)
		{
			judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), 1);
		}
	}

	/// <summary>
	/// 심판 LookAt 설정
	/// </summary>
	public void SetJudgementLookat(bool bEnable)
	{
		// Loops JUDGE_3B - JUDGE_H = 3 times over slots 1..3, so only the base judges change and
		// the home-plate judge is left alone.
		for (int i = 0; i < (int)(E_PLAYER_POSITION.ePP_JUDGE_3B - E_PLAYER_POSITION.ePP_JUDGE_H); i++)
		{
			Judge judge = m_PlayerJudge[(i + 1)];
			if (judge != null)
			{
				judge.HeadLookComponent.enabled = bEnable;

				// When look-at is switched off, the judge also returns to his default position.
				if (!bEnable)
				{
					judge.SetDefaultPosition();
				}
			}
		}
	}

	public void SetAtkSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
	{
		// Attack situations go straight to the runner manager, which owns the batter and runners.
		runnerMgr.SetSituation(ePosition, nType, nDetailType, bPlay);
	}

	public void SetDefSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
	{
		// Empty role slots are ignored.
		Player player = GetPlayer(ePosition);
		if (player == null) return;

		switch (ePosition)
		{
			// The catcher and pitcher get type, detail and their own trigger.
			case E_PLAYER_POSITION.ePP_C:
				player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
				player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
				player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), true, 0);
				break;
			case E_PLAYER_POSITION.ePP_P:
				player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
				player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
				player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationP.ToString(), true, 0);
				break;
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_SS:
			case E_PLAYER_POSITION.ePP_LF:
			case E_PLAYER_POSITION.ePP_CF:
			case E_PLAYER_POSITION.ePP_RF:
				// Other fielders receive only the detail type and the shared tSituationD trigger;
				// nType is ignored for them.
				player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
				player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationD.ToString(), true, 0);
				break;
		}
	}

	/// <summary>
	/// 특정한 파츠들 활성화 예외처리(포수 헬맷 이런거)
	/// </summary>
	public void ExceptActiveParts(E_PLAYER_POSITION ePosition)
	{
		Player player = GetPlayer(ePosition);
		if (player != null && player.parts != null)
		{

			// Only the catcher's parts are adjusted; any other position does nothing.
			if (ePosition == E_PLAYER_POSITION.ePP_C)
			{
				// Visibility follows the camera's current frame: defensive gear and most attack
				// parts are shown only while the catcher-arm view is active.
				bool catcherArmIsActive = Match.Instance.gameMgr.gameCamera.isActiveCatcherArm;	// 현재 프레임 기준 여부.
				
				for (int i = 0; i < player.parts.listParts[(int)PartsType.Def].Count; i++)
				{
					player.parts.listParts[(int)PartsType.Def][i].goParts.SetActive(catcherArmIsActive);
				}

				for(int i = 0; i < player.parts.listParts[(int)PartsType.Atk].Count; ++i)
				{
					// Goggles go through ToggleDisplayGoggle; spikes are always shown and other
					// attack parts follow the catcher-arm view.
					if(player.parts.listParts[(int)PartsType.Atk][i].eParts == PlayerEquipParts.glass)
					{
						player.parts.ToggleDisplayGoggle();
					}
					else
					{
						player.parts.listParts[(int)PartsType.Atk][i].goParts.SetActive(player.parts.listParts[(int)PartsType.Atk][i].eParts == PlayerEquipParts.spike ? true : catcherArmIsActive);
					}
				}

				// A left-handed catcher, by the defensive reading, has the right-hand part hidden;
				// otherwise it follows the catcher-arm view.
				player.parts.ActiveParts(PartsType.Def, PlayerEquipParts.handR, Utility.IsLeftHand(true, player.playerBase.batterHand) ? false : catcherArmIsActive);

				for (int i = 0; i < player.parts.pantsObject.Length; ++i)
				{
					if (player.parts.pantsObject[i] != null)
					{
						player.parts.pantsObject[i].goParts.SetActive(catcherArmIsActive);
					}
				}
			}
		}
	}



	/// <summary>
	/// Only the current batter and the defensive pitcher carry set-item effects. A
	/// non-always-active player whose effect is not playing is skipped when ending.
	/// </summary>
	public void ActiveSetItemEffect(bool bActive, bool bPlay = false, bool bEnd = false)
	{
		// 타자와 투수만 이펙트를 가진다.
		if (attackTeam.curBatter != null && attackTeam.curBatter.parts != null)
		{
			// The empty branch skips this batter the same way the pitcher branch below returns.
			if (attackTeam.curBatter.parts.alwaysActive == false && bEnd && !attackTeam.curBatter.parts.playSetEffect)
			{
				// 이펙트가 없는 세트구성에서 아이템 동기화 시도
			}
			else
			{
				attackTeam.curBatter.parts.playSetEffect = bActive;

				if (bPlay)
				{
					attackTeam.curBatter.parts.ActiveSetItemEffectEnd(bEnd);
				}
			}
		}

		if (defenseTeam.pitcher != null && defenseTeam.pitcher.parts != null)
		{
			// The pitcher check is last, so returning here skips nothing else.
			if (defenseTeam.pitcher.parts.alwaysActive == false && bEnd && !defenseTeam.pitcher.parts.playSetEffect)
			{
				return;
			}

			defenseTeam.pitcher.parts.playSetEffect = bActive;

			if (bPlay)
			{
				defenseTeam.pitcher.parts.ActiveSetItemEffectEnd(bEnd);
			}
		}
	}

	/// <summary>
	/// 기계식 워크오프시 공격팀 처리
	/// </summary>
	public void OnWalkOff_ATK(bool isHit, bool isHomerun, int targetBase = -1)
	{
		gameSound.PlaySound(EffectSoundType.CrowdCheer1);

		// 치고 난 후, 현재 잘 뛰고 있는 주자가 타자를 밀어낼 경우, 타자가 주춤하는 현상 치료하기 위함.
		// 이녀석들은 상수 처리할 필요가 없다.(만들 일이 없음.)
		int situationDetailType = 1;
		// Detail number 0 goes to the batter or the scoring runner; the other celebrating players
		// take 1, 2, 3 and so on in lineup order.
		int rMaid = 0;

		// On a walk-off without a hit or homerun, the first scoring player from batter through 3B
		// runner is found, and his ID gets detail number 0.
		if (isHit == false && isHomerun == false)
		{
			for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_BATTER; i <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++i)
			{
				PlayerAIAttack runner = runnerMgr.GetRunner(i);
				if (runner != null && runner.isScore == true)
				{
					rMaid = runner.m_Player.playerID;
					break;
				}
			}
		}

		if (isHomerun == true)
		{
			gameCamera.ActiveCamera(CameraType.GameEnd_Good_Bye_homerun_Ceremony);
		}
		else
		{
			gameCamera.ActiveCamera(isHit ? CameraType.GameEnd_Good_Bye_hit_Ceremony : CameraType.GameEnd_Good_Bye_Ceremony);
		}

		// 수비 팀 모두 비활성화
		if (gameMgr.defenseTeam.catcher != null)
			gameMgr.defenseTeam.catcher.SetActive(false);

		// The defense and judges are all hidden for the ceremony.
		for (int i = 0; i < m_PlayerJudge.Length; i++)
		{
			if (m_PlayerJudge[i] != null)
				m_PlayerJudge[i].playerObject.SetActive(false);
		}

		if (gameMgr.defenseTeam.pitcher != null)
			gameMgr.defenseTeam.pitcher.SetActive(false);

		foreach (var item in gameMgr.defenseTeam.defender)
		{
			if (item.Value != null)
				item.Value.SetActive(false);
		}


		// Every lineup player is staged. The guard stops the whole method once the next number
		// would be 7, so at most six players get numbers 1..6.
		for (int i = 0; i < gameMgr.attackTeam.batters.Length; i++)
		{
			if (0 > situationDetailType || situationDetailType > 6) return;

			Player player = gameMgr.attackTeam.batters[i];
			if (player == null) continue;

			// Players never bound get a character through CreateCharater_Force. Others apart from
			// the current batter are rebound with a runner animator so they can play ceremony
			// states.
			if (player.parameter == null)
			{
				gameMgr.playerMgr.CreateCharater_Force(player);
			}
			else if (i != gameMgr.attackTeam.curBattingOrder)
			{
				SetAnimator(player.playerObject, E_PLAYER_POSITION.ePP_RUNNER_1B, player.isLeftHand);
				player.Initialize(player.playerObject, E_PLAYER_POSITION.ePP_RUNNER_1B, player.isLeftHand);
			}

			// Every staged player is set to wait and made active, including runners skipped
			// further down.
			player.aiAttack.SetActionStatus(AttackStatus.wait);
			player.SetActive(true);

			// 승리 타순 설정을 위해.
			E_PLAYER_POSITION origin = player.playerRole;

			// On a walk-off hit everyone but the batter is briefly given the runner role, and the
			// batter takes detail number 0.
			if (isHit == true)
			{
				if (null != player.playerObject)
				{
					player.playerObject.SetActive(true);
				}

				player.playerRole = (player.playerRole == E_PLAYER_POSITION.ePP_BATTER) ? E_PLAYER_POSITION.ePP_BATTER : E_PLAYER_POSITION.ePP_RUNNER_1B;
				player.parameter.SetParameterINT("nSituationType", (int)GameSituationType.HIT);
				player.parameter.SetParameterINT("nSituationDetailType", (i == gameMgr.attackTeam.curBattingOrder) ? 0 : situationDetailType++);
			}
			else
			{
				int cachedDetailType = -1;
				// On a homerun the batter takes 0 and the others take sequential numbers as
				// runners.
				if (isHomerun == true)
				{
					if (i == gameMgr.attackTeam.curBattingOrder)
					{
						cachedDetailType = 0;
					}
					else
					{
						cachedDetailType = situationDetailType++;
						player.playerRole = E_PLAYER_POSITION.ePP_RUNNER_1B;
					}
				}
				else
				{
					// 실제 주루 인원인지 확인한다.
					bool answer = false;
					// On other walk-offs the scoring runner takes 0; other players still running
					// are skipped, and the rest take sequential numbers.
					for (E_PLAYER_POSITION j = E_PLAYER_POSITION.ePP_BATTER; j <= E_PLAYER_POSITION.ePP_RUNNER_3B; ++j)
					{
						PlayerAIAttack runner = runnerMgr.GetRunner(j);
						if (runner != null && runner.m_Player.playerID == player.playerID)
						{
							answer = true;
							break;
						}
					}

					if (rMaid == player.playerID)
					{
						cachedDetailType = 0;
						if (player.aiAttack != null)
						{
							player.aiAttack.SetActionStatus(AttackStatus.wait);
						}
					}
					else
					{
						if (answer == true)
						{
							continue;
						}
						else
						{
							cachedDetailType = situationDetailType++;
						}
					}
				}

				player.parameter.SetParameterINT("nSituationType", (int)GameSituationType.WALKOFF_RUN);
				player.parameter.SetParameterINT("nSituationDetailType", cachedDetailType);
			}

			// Parts follow the temporary role, and both bats are hidden for the ceremony.
			player.parts.ActivePlayerRoleParts();

			// 비주얼만을 위한 부위 강제 할당.
			player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			player.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

			// The original role is restored, so the role change only affected the animation
			// parameters and parts.
			player.playerRole = origin;

			// After a hit everyone gathers at base 1 turned 45 degrees. Otherwise they gather at
			// base 4 with no rotation, and outside a homerun the current batter's object is
			// hidden.
			if (isHit == true)
			{
				player.SetPosition(Utility.GetBasePos(1), true, false);
				player.playerObject.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 45.0f, 0.0f));

			}
			else
			{
				if (isHomerun == false)
				{
					gameMgr.attackTeam.curBatter.playerObject.SetActive(false);
				}
				player.SetPosition(Utility.GetBasePos(4), true, false);
				player.playerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			}

			// The situation trigger starts the ceremony once all of its parameters are in place.
			player.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true, 1);
		}
	}

	/// <summary>
	/// 홈런시 공격팀 처리 
	/// </summary>
	public void OnWalkOff_ATK_HOMERUN()
	{
		gameSound.PlaySound(EffectSoundType.CrowdCheer1);
		// Only the current batter celebrates: bats hidden, then the HR situation with the homerun
		// action detail.
		Player batter = gameMgr.attackTeam.curBatter;
		if (batter != null)
		{
			batter.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
			batter.parts.ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

			batter.parameter.SetParameterINT("nSituationType", (int)GameSituationType.HR);
			batter.parameter.SetParameterINT("nSituationDetailType", (int)SituationDetailType_Attacker.HomerunAction);
			batter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tSituation.ToString(), true, 1);
		}
	}

	/// <summary>
	/// 기계식 워크오프시 수비팀 처리 : 경기 종료
	/// </summary>
	public void OnWalkOff_DEF_WIN()
	{
		gameSound.PlaySound(EffectSoundType.CrowdCheer1);
		Player pitcher = gameMgr.defenseTeam.pitcher;
		Player catcher = gameMgr.defenseTeam.catcher;
		// Both pitcher and catcher are placed at the same point facing the origin. Their animation
		// detail and the camera both follow the pitcher's hand, and the camera centers on the
		// pitcher.
		if (pitcher != null && catcher != null)
		{
			Vector3 vecPos = new Vector3(0.0f, 0.0f, 18.44f);
			pitcher.SetPosition(vecPos, false, false);
			catcher.SetPosition(vecPos, false, false);
			if (catcher.parts != null)
				catcher.parts.ActivePlayerRoleParts();

			pitcher.LookAt(Vector3.zero);
			catcher.LookAt(Vector3.zero);

			pitcher.parameter.SetParameterINT("nCommonType", (int)CommonType.WinPlayerAndCatcherAndBatter);
			pitcher.parameter.SetParameterINT("nCommonDetailType", pitcher.isLeftHand ? 1 : 0);
			catcher.parameter.SetParameterINT("nCommonType", (int)CommonType.WinBatter);
			catcher.parameter.SetParameterINT("nCommonDetailType", pitcher.isLeftHand ? 1 : 0);
			pitcher.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationP.ToString(), true, 1);
			catcher.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), true, 1);
			CameraType camType = pitcher.isLeftHand ? CameraType.GameEnd_Good_Bye_L_win_Ceremony : CameraType.GameEnd_Good_Bye_R_win_Ceremony;
			gameCamera.ActiveCamera(camType, false, pitcher.playerObject);
		}
	}

	/// <summary>
	/// 기계식 워크오프시 수비팀 처리 : 경기 무승부
	/// </summary>
	public void OnWalkOff_DEF_DRAW()
	{
		gameSound.PlaySound(EffectSoundType.CrowdIdle1);
		Player pitcher = gameMgr.defenseTeam.pitcher;
		if (pitcher != null)
		{
			pitcher.SetPosition(new Vector3(0.0f, 0.0f, 18.44f), false, false);
			pitcher.LookAt(Vector3.zero);
			// In a draw only the pitcher is staged, and the camera choice follows his hand.
			pitcher.parameter.SetParameterINT("nCommonDetailType", pitcher.isLeftHand ? 1 : 0);
			pitcher.parameter.SetParameterINT("nCommonType", (int)CommonType.DrawPlayer_Pitcher);
			pitcher.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationP.ToString(), true, 1);

			CameraType camType = pitcher.isLeftHand ? CameraType.GameEnd_Good_Bye_L_darw_Ceremony : CameraType.GameEnd_Good_Bye_R_darw_Ceremony;
			gameCamera.ActiveCamera(camType);
		}
	}
	#endregion UI, Accessory
	#endregion Method
}
