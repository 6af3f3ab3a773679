/*
 * Tracks the head staff's skills for one team and runs each skill through the states None, Ready,
 * Books, Action and Active. OnReserve and OnAction spend skill points and move a skill forward.
 * Optimize turns reserved skills into actions, ends expired ones and rechecks whether idle ones
 * are affordable and allowed in the current play module. StaffSkillInfo holds one skill's table
 * data, its effect commands and a duration counter, which counts only events that match the
 * skill's own time type.
 */
using System.Collections.Generic;

namespace Match
{
	public class StaffSkillManager
	{
		/// <summary>
		/// Points available to spend. They start at the staff table's actionPoint and are reduced
		/// by each skill's usePoint on reserve or action.
		/// </summary>
		public int					skillPoint;
		public int					actionCount;
		/// <summary>
		/// Set by an unforced Optimize so that later calls do nothing until Finish clears it.
		/// </summary>
		private bool				isOptimize;

		public List<StaffSkillInfo>	lstSkills		{ get; private set; }
		public FieldType			teamType		{ get; private set; }
		private GameManager			gameMgr			{ get { return Instance.gameMgr; } }
		

		public StaffSkillManager()
		{
			lstSkills = new List<StaffSkillInfo>(2);
		}

		public void Initialize(FieldType fieldType, StaffBase header, StaffBase manager)
		{
			teamType = fieldType;
			
			if( header != null )
			{
				var data = StaffSkillTBL.GetData(header.position, header.kind, header.grade);
				skillPoint = (data != null) ? data.actionPoint : 0;
				
				// One entry is added per slot, even for an empty one. Empty slots keep null data
				// and the default None state, which Get skips. The list is not cleared first, so
				// calling this again appends more entries.
				for (int i = 0; i < header.skill.maxSlot; ++i)
				{
					var info = new StaffSkillInfo();
					var unit = header.skill.FindToSlot(i);
					if (unit != null)
						info.Initialize(teamType, header.staffID, unit.tblData, Staff.Utility.IsActiveHeaderStaffSkill(i, header, manager));

					lstSkills.Add(info);
				}
			}
		}

		public void Clear()
		{
			for (int i = 0; i < lstSkills.Count; ++i)
			{
				lstSkills[i].Clear();
			}
		}

		public StaffSkillInfo Get(int skillID)
		{
			if( lstSkills == null )
				return null;

			for (int i = 0; i < lstSkills.Count; ++i)
			{
				if (lstSkills[i] == null || lstSkills[i].data == null)
					continue;

				if( lstSkills[i].data.uniqueID == skillID )
				{
					return lstSkills[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Only a Ready skill can be reserved. Its points are deducted now, and the next Optimize
		/// moves it from Books to Action.
		/// </summary>
		public void OnReserve(int skillID, int ticketID, int duration = 0)
		{
			var sInfo = Get(skillID);
			if( sInfo != null && sInfo.state == StaffSkillState.Ready )
			{
				sInfo.ticketID = ticketID;
				sInfo.SetDuration(sInfo.data.activeTimeType, duration);
				sInfo.SetState(StaffSkillState.Books);
				skillPoint -= sInfo.data.usePoint;
			}
		}

		/// <summary>
		/// Fires from any state except Action, including None, and deducts points without checking
		/// the balance. The lookup result is returned even when nothing changed, and it may be
		/// null.
		/// </summary>
		public StaffSkillInfo OnAction(int skillID, int ticketID, int duration = 0)
		{
			var sInfo = Get(skillID);
			if (sInfo != null && sInfo.state != StaffSkillState.Action)
			{
				sInfo.ticketID = ticketID;
				sInfo.isFirstActive = true;
				sInfo.SetDuration(sInfo.data.activeTimeType, duration);
				sInfo.AddActionCount(1);
				sInfo.SetState(StaffSkillState.Action);
				skillPoint -= sInfo.data.usePoint;
				actionCount++;
			}

			return sInfo;
		}

		/// <summary>
		/// bForce bypasses the once-per-cycle guard without setting it, so a later unforced call
		/// still runs.
		/// </summary>
		public void Optimize(bool bForce = false)
		{
			if ( ! bForce)
			{
				if (isOptimize)
					return;

				isOptimize = true;
			}

			for (int i = 0; i < lstSkills.Count; ++i)
			{
				Optimize(lstSkills[i]);
			}
		}

		public void Optimize(StaffSkillInfo sInfo)
		{
			if (sInfo == null)
				return;

			switch (sInfo.state)
			{
				case StaffSkillState.None:
				case StaffSkillState.Ready:
				{
					var opAvailable = sInfo.IsAvailable(skillPoint);
					if (opAvailable) opAvailable = sInfo.IsGameMode(Instance.gameMgr.curModuleType);

					sInfo.SetState(opAvailable ? StaffSkillState.Ready : StaffSkillState.None);
				}
				break;
				// A reserved skill starts its action here: the counter restarts at zero and the
				// skill event is raised.
				case StaffSkillState.Books:
				{
					sInfo.SetDuration(sInfo.data.activeTimeType, 0);
					sInfo.AddActionCount(1);
					sInfo.SetState(StaffSkillState.Action);
					
					if (sInfo.duration == 0)
						gameMgr.gameInterface.OnSkillEvent(teamType, sInfo.skillID);
					
					actionCount++;
				}
				break;
				case StaffSkillState.Action:
				{
					// An expired action returns to Ready only if it is still affordable and
					// allowed in the current module, and otherwise to None. actionCount drops by
					// one to balance the increment made when it started.
					if (sInfo.IsTimeOver())
					{
						var opAvailable = sInfo.IsAvailable(skillPoint);
						if (opAvailable) opAvailable = sInfo.IsGameMode(Instance.gameMgr.curModuleType);

						sInfo.SetState(opAvailable ? StaffSkillState.Ready : StaffSkillState.None);
						actionCount--;
					}
				}
				break;
				case StaffSkillState.Active:
				{
					// Same as the Action case, except the effect commands are undone first.
					if (sInfo.IsTimeOver())
					{
						sInfo.Undo();
						var opAvailable = sInfo.IsAvailable(skillPoint);
						if (opAvailable) opAvailable = sInfo.IsGameMode(Instance.gameMgr.curModuleType);

						sInfo.SetState(opAvailable ? StaffSkillState.Ready : StaffSkillState.None);
						actionCount--;
					}
				}
				break;
			}
		}

		public void Update(StaffSkillCaster caster, StaffSkillInfo sInfo)
		{
			if (caster == null)
				return;
			
			// Active skills are not handed to the caster. The list overload below skips them in
			// the same way.
			if (sInfo.state == StaffSkillState.Active)
				return;
			
			caster.Update(sInfo);
		}

		public void Update(StaffSkillCaster caster)
		{
			if (caster == null)
				return;
			
			for (int i = 0; i < lstSkills.Count; ++i)
			{
				if (lstSkills[i].state == StaffSkillState.Active)
					continue;
				
				caster.Update(lstSkills[i]);
			}
		}

		public void Finish(StaffSkillCaster caster)
		{
			// Cleared even when caster is null, so the next Optimize always runs again.
			isOptimize = false;
			if (caster == null)
				return;
			
			for (int i = 0; i < lstSkills.Count; ++i)
			{
				caster.Finish(lstSkills[i]);
			}
		}

		public void SetState(int sID, StaffSkillState state)
		{
			for (int i = 0; i < lstSkills.Count; ++i)
			{
				if (lstSkills[i].data.uniqueID == sID)
				{
					lstSkills[i].SetState(state);
				}
			}
		}

		public StaffSkillState GetState(int sID)
		{
			for (int i = 0; i < lstSkills.Count; ++i)
			{
				if (lstSkills[i].data.uniqueID == sID)
				{
					return lstSkills[i].state;
				}
			}
			return StaffSkillState.None;
		}


		/// <summary>
		/// Broadcast to every skill, but each skill changes only if type matches its own
		/// activeTimeType.
		/// </summary>
		public void SetDuration(StaffSkiilApplyCase type, int duration)
		{
			for (int i = 0; i < lstSkills.Count; ++i)
			{
				lstSkills[i].SetDuration(type, duration);
			}
		}

		public void AddDuration(StaffSkiilApplyCase type, int duration)
		{
			for (int i = 0; i < lstSkills.Count; ++i)
			{
				lstSkills[i].AddDuration(type, duration);
			}
		}
	}

	public class StaffSkillInfo
	{
		public StaffSkillInfo()
		{
		}

		public int					ticketID { get; set; }
		public int					staffID { get; private set; }
		public int					skillID	{ get { return data.uniqueID; } }

		public FieldType			fieldType	{ get; private set; }
		public StaffSkillState		state		{ get; private set; }
		public StaffSkillListData	data		{ get; private set; }
		public bool					isForce		{ get { return data.isForceSkill; } }
		public bool					isOpen		{ get; private set; }
		public List<StaffSkillCommand>	cmds	{ get; private set; }
		public int					actionCount	{ get; private set; }
		public bool					isFirstActive { get; set; }
		public int					duration	{ get; private set; }
		public int					remainDuration { get { return GetRemainDuration(); } }
		

		public void Initialize(FieldType fieldType, int staffID, int skillID, bool bOpen)
		{
			Initialize(fieldType, staffID, StaffSkillListTBL.GetData(skillID), bOpen);
		}

		/// <summary>
		/// A skill opens directly in Ready when bOpen is true. Affordability is checked only later,
		/// in Optimize.
		/// </summary>
		public void Initialize(FieldType fieldType, int staffID, StaffSkillListData data, bool bOpen)
		{
			this.staffID	= staffID;
			this.data		= data;
			this.cmds		= new List<StaffSkillCommand>();
			this.actionCount= 0;
			this.fieldType	= fieldType;
			this.isOpen		= bOpen;
			this.state		= bOpen ? StaffSkillState.Ready : StaffSkillState.None;
			
			SetCommand();
		}

		public void Clear()
		{
			if (cmds == null)
				return;

			for (int i = 0; i < cmds.Count; ++i)
			{
				cmds[i].Clear();
			}
			cmds = null;
		}

		private void SetCommand()
		{
			// One command is built per effect ID. IDs with no effect table entry are skipped, and
			// several stat effect types share StaffSkillStat.
			for (int i = 0; i < data.effectIDs.Count; ++i)
			{
				var tbl = StaffSkillEffectTBL.GetData(data.effectIDs[i]);
				if (tbl == null)
					continue;
				
				StaffSkillCommand cmd = null;
				
				switch (tbl.effectType)
				{
					case StaffSkillEffectType.Ignore_MyTeamDebuff:
						cmd = new StaffSkillDebuffShield();
					break;
					case StaffSkillEffectType.Ignore_OPTeamBuff:
						cmd = new StaffSkillBuffRelease();
					break;
					case StaffSkillEffectType.Ignore_PlayerSkill:
						cmd = new StaffSkillPlayerSkillLock();
					break;
					case StaffSkillEffectType.Condition:
						cmd = new StaffSkillCondition();
					break;
					case StaffSkillEffectType.PitcherStanimaValue:
						cmd = new StaffSkillStamina_Per();
					break;
					case StaffSkillEffectType.PitcherStanimaRate:
						cmd = new StaffSkillStamina_Reduce();
					break;
					case StaffSkillEffectType.PitcherChange:
						cmd = new StaffSkillChangePitcher();
					break;
					case StaffSkillEffectType.C_AllStat:
						cmd = new StaffSkillAllStat();
					break;
					case StaffSkillEffectType.P_AllStat:
						cmd = new StaffSkillPitcherStat();
					break;
					case StaffSkillEffectType.B_AllStat:
						cmd = new StaffSkillBatterStat();
					break;
					case StaffSkillEffectType.P_Control:
					case StaffSkillEffectType.P_Move:
					case StaffSkillEffectType.P_Power:
					case StaffSkillEffectType.P_Speed:
					case StaffSkillEffectType.P_Spirits:
					case StaffSkillEffectType.P_Recovery:
					case StaffSkillEffectType.B_LContact:
					case StaffSkillEffectType.B_RContact:
					case StaffSkillEffectType.B_Contact:
					case StaffSkillEffectType.B_Power:
					case StaffSkillEffectType.B_Eye:
					case StaffSkillEffectType.B_Speed:
					case StaffSkillEffectType.B_Defense:
					case StaffSkillEffectType.B_Throw:
						cmd = new StaffSkillStat();
					break;
				}
				
				cmd.Init(fieldType, tbl);
				
				cmds.Add(cmd);
			}
		}

		public void Execute()
		{
			// Locked commands are skipped here and in Undo alike, so the two stay symmetric.
			for (int i = 0; i < cmds.Count; ++i)
			{
				if( ! cmds[i].isLock )
					cmds[i].Execute(this);
			}
		}

		public void Undo()
		{
			for (int i = 0; i < cmds.Count; ++i)
			{
				if( ! cmds[i].isLock )
					cmds[i].Undo(this);
			}
		}

		public void SetState(StaffSkillState state)
		{
			this.state = state;
		}

		public bool IsAdjustTeam(FieldType myTeamType, out bool isBuff, out bool isLock)
		{
			isBuff = false;
			isLock = false;

			for (int i = 0; i < cmds.Count; ++i)
			{
				bool op = false;
				// adjustTeam 1 matches any team, 2 matches the command's own side and 3 the
				// opposite side. The first matching command alone decides isBuff and isLock.
				switch (cmds[i].data.adjustTeam)
				{
					case 1:
					op = true;
					break;
					case 2:
					op = (myTeamType == cmds[i].userType) ? true : false;
					break;
					case 3:
					op = (myTeamType != cmds[i].userType) ? true : false;
					break;
				}

				if (op)
				{
					isBuff = !cmds[i].isDebuff;
					isLock = cmds[i].isLock;
					return true;
				}
			}
			
			return false;
		}

		public bool IsTimeOver()
		{
			switch (data.activeTimeType)
			{
				case StaffSkiilApplyCase.Inning:
				// Inning skills compare against activeTimeValue times 6. For example, a value of 2
				// expires once duration reaches 12.
				return (data.activeTimeValue * 3 * 2 <= duration) ? true : false;

				case StaffSkiilApplyCase.None:
				case StaffSkiilApplyCase.Batting:
				case StaffSkiilApplyCase.Ball:
				return (data.activeTimeValue <= duration) ? true : false;
			}
			return false;
		}

		public bool IsAvailable(int remainPoint)
		{
			// Example: usePoint 3 with 3 points left is available, but only if the slot is open.
			return (isOpen && data.usePoint <= remainPoint) ? true : false;
		}

		public bool IsGameMode(PlayModuleType curModule)
		{
			// None allows every module. Action allows only the directly played modules, and Simul
			// only the AI modules.
			switch (data.gameMode)
			{
				case StaffSkillGameMode.None:
				return true;

				case StaffSkillGameMode.Action:
				switch( curModule )
				{
					case PlayModuleType.Single:
					case PlayModuleType.Network:
					case PlayModuleType.TurnVersus:
					case PlayModuleType.ClubOccupy:
					return true;

					default: break;
				}
				break;

				case StaffSkillGameMode.Simul:
				switch( curModule )
				{
					case PlayModuleType.SingleAI:
					case PlayModuleType.NetworkAI:
					case PlayModuleType.ClubOccupyAI:
					return true;

					default: break;
				}
				break;
			}

			return false;
		}

		public bool IsLock()
		{
			for (int i = 0; i < cmds.Count; ++i)
			{
				if (cmds[i].isLock)
					return true;
			}

			return false;
		}

		public void SetDuration(int duration)
		{
			if (data == null)
				return;

			SetDuration(data.activeTimeType, duration);
		}

		public void AddDuration(int duration)
		{
			if (data == null)
				return;
			
			AddDuration(data.activeTimeType, duration);
		}

		public void SetDuration(StaffSkiilApplyCase type, int duration)
		{
			if (data == null)
				return;

			// 값설정
			if (data.activeTimeType == type)
				this.duration = duration;
		}

		public void AddDuration(StaffSkiilApplyCase type, int duration)
		{
			if (data == null)
				return;
			
			// 값설정
			if (data.activeTimeType == type)
				this.duration += duration;
		}

		public void SetActionCount(int count)
		{
			actionCount = count;
		}

		public void AddActionCount(int count)
		{
			actionCount += count;
		}

		private int GetRemainDuration()
		{
			switch (data.activeTimeType)
			{
				case StaffSkiilApplyCase.Inning:
                {
					// Example: activeTimeValue 2 and duration 5 give 12 - 5 = 7 remaining. 7 / 6 =
					// 1.17 rounds up to 2.
					int remainingTime = (data.activeTimeValue * 3 * 2) - duration;
					float convertToOut = remainingTime / 6f;

					return UnityEngine.Mathf.CeilToInt(convertToOut);
                }
			}

			// 기본
			return data.activeTimeValue - duration;
		}
	}

	public class StaffSkillSendData
	{
		public FieldType fieldType;
		public int		 staffID;
		public int		 skillID;
	}
}
