/// <summary>
/// Registers the tables of one feature at a time with TableManager; AppTables.Initialize calls
/// each group before TableManager loads them all.
/// </summary>
public static class TableRegister
{
	/// <summary>
	/// Tables a match reads: AI rules, teams, stadiums, skills, game results.
	/// </summary>
	public static void OnMatchTBLs()
	{
		// Each Register call only appends to TableManager's list, and nothing is read from disk
		// here. Tables are loaded later by TableManager.Initialize, in the order they were
		// registered, and each one is cleared just before it loads.
		Singleton<TableManager>.Inst.Register(Singleton<GameCommonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameRuleTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GlobalConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameSpeedTBL>.Inst);
		// Register skips a table that is already listed. If PlayerTBL were also named in another
		// group, it would load once, at the place of its first registration.
		Singleton<TableManager>.Inst.Register(Singleton<PlayerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIBatterChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIBuntConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIDefenseChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIDefenseConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIPlayerChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<IngameDirectionConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamGroupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamUniformTBL>.Inst);
		// When one table in this group fails to load, TableManager logs its type name and goes on
		// with the rest. The other tables still load, but isValid ends false.
		Singleton<TableManager>.Inst.Register(Singleton<StadiumTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumLightTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumMaterialTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumOptionColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipPartsGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillGradeReProbabilityTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameResultItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusTodayMatchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusWeeklyGoalListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusWeeklyResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipSetTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipGradeRelieveTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePartsItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerPartsTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillChangeCostTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<BeginnerCareTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SoundListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SoundGroupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionPenaltyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CameraDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePitchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<BallDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AISituationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<IngameDirectionConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AutoDefenseFormationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerReportPitcherTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ScaleDataTBL>.Inst);
		// Register also ignores a null table, so a group can be extended without null checks here.
		Singleton<TableManager>.Inst.Register(Singleton<ShaderTBL>.Inst);
	}

	/// <summary>
	/// Tutorial tables.
	/// </summary>
	public static void OnTutorialTBLs()
	{
		// Registering these tables does not fill them. Their rows exist only after
		// TableManager.Initialize runs. Running it again clears and reloads every registered table
		// rather than adding duplicate rows.
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInfoTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialStepTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialTrainingTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialTrainingItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGameLineupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGamePlayerPositionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialCompleteRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialEnchantTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialGameConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGameTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialRosterLineupTBL>.Inst);
	}

	/// <summary>
	/// Player rules of the shop and market.
	/// </summary>
	public static void OnRuleTBLs()
	{
		// TableManager.Destroy clears every table and empties its list. After that, the groups
		// must be registered again before a new Initialize.
		Singleton<TableManager>.Inst.Register(Singleton<RuleFutureTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerMarketListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerMarketTopTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerOptionListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RuleRosterTBL>.Inst);
	}

	/// <summary>
	/// Season mode tables.
	/// </summary>
	public static void OnSeasonTBLs()
	{
		// TableManager.count grows by one for each table newly listed here, and the load-complete
		// log prints that total.
		Singleton<TableManager>.Inst.Register(Singleton<SeasonSpecTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonScheduleTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonSettingDifficultTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonTeamLineupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPostSeasonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPostSeasonRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAllStarBonusRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonDefaultUpStatTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPlayerUpStatTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonActionPointRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunNumberRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameMissionComboRewardTBL>.Inst);
	}

	/// <summary>
	/// Homerun mode tables.
	/// </summary>
	public static void OnHomerunTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<HomerunDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunBuffItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunCrashPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunDistancePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunGoalPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunSpecialBallTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunGameResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunWeeklyResultRewardTBL>.Inst);
	}

	/// <summary>
	/// Club tables.
	/// </summary>
	public static void OnClubTBLs()
	{
		// A group method can be called more than once without harm, because tables already listed
		// are skipped and the list does not grow.
		Singleton<TableManager>.Inst.Register(Singleton<ClubDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubAuthorityTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubChangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubLevelUpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBuffSlotTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubDonateTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubAddDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemBackSkinTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionClubDailyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionClubWeeklyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemBackColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemDesignTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemBackDesignTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemColorListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemRankColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemLevelImageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubVersusStadiumTBL>.Inst);
	}

	/// <summary>
	/// Club occupy war tables.
	/// </summary>
	public static void OnClubOccupyTBLs()
	{
		// Where these tables fall in the load order depends on when this method is called relative
		// to the other groups.
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyInfoTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyRankRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyPointRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyBuyMatchingCountTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyDefaultNameTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyEmblemRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyBuffRewardTBL>.Inst);
	}

	/// <summary>
	/// Staff tables.
	/// </summary>
	public static void OnStaffTBLs()
	{
		// The staff tables below that build their data with LoadData read folder TBL with res
		// false. In patch mode they come from the bundle named tbl, the path lowercased.
		// Otherwise, or when the bundle lacks the file, they come from Resources/TBL/<name>. A
		// missing file is logged as "file open failed" and makes that table's Initialize return
		// false.
		Singleton<TableManager>.Inst.Register(Singleton<StaffTBL>.Inst);
		// StaffSkillTBL keys a row by (position << 32) | (kind << 16) | grade. For example,
		// position 2, kind 3, grade 5 gives 8589934592 + 196608 + 5 = 8590131205. Keys stay
		// distinct only while kind and grade are each below 65536. Its GetData returns null for a
		// missing row without logging.
		Singleton<TableManager>.Inst.Register(Singleton<StaffSkillTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffExpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffDefinePositionTBL>.Inst);
		// StaffSwitchTBL has no grade in its key, so one row covers every grade of a position and
		// kind.
		Singleton<TableManager>.Inst.Register(Singleton<StaffSwitchTBL>.Inst);
		// StaffStatTBL uses the same three-part key as StaffSkillTBL. A miss is logged with the
		// key number and returns null, and a second overload takes StaffPosition.
		Singleton<TableManager>.Inst.Register(Singleton<StaffStatTBL>.Inst);
		// StaffReleaseTBL keys its rows the same way and, for a position, kind and grade, gives a
		// currency type and amount. A lookup miss is logged and returns null.
		Singleton<TableManager>.Inst.Register(Singleton<StaffReleaseTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffKindDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffEnchantDeckTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffDefineEmblemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffDefineKindTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffDefineGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringStaffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffSkillListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffUpgradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTrainingTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTrainingOpenCostTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTrainingProtectTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTrainingProtectCostTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTranscentTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTranscentKindTBL>.Inst);
		// StaffSkillEffectTBL is keyed by the effect's own ID column. A duplicate ID keeps the
		// last row, and an unknown ID returns null without a log.
		Singleton<TableManager>.Inst.Register(Singleton<StaffSkillEffectTBL>.Inst);
	}

	/// <summary>
	/// Player draft tables.
	/// </summary>
	public static void OnPlayerDraftTBLs()
	{
		// The shown tables parse their cells with int.Parse and long.Parse after TableReader
		// splits each line on tabs. The reader skips blank lines and lines starting with '#', and
		// strips a leading byte order mark.
		Singleton<TableManager>.Inst.Register(Singleton<DraftDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DraftListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DraftListDetailTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DraftNominationTBL>.Inst);
	}

	/// <summary>
	/// How players and teams are shown: overall and stat display, monthly cards, lobby textures.
	/// </summary>
	public static void OnShowTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<PlayerOVRShowTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerStatShowTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerStatSpecialTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineMonthlyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonMainTextureTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionIdTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamOVRShowTBL>.Inst);
	}

	/// <summary>
	/// Survival mode tables.
	/// </summary>
	public static void OnSurvivalTBLs()
	{
		// In this class, survival is the last group. If its method is also called last, these
		// tables are the last ones TableManager.Initialize loads before it logs the result.
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalStepTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalRosterTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalTeamSelectTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalTeamLineupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalEmblemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SurvivalRankRewardTBL>.Inst);
	}
}
