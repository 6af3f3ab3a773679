#if APPTABLES_TABLELIST // another copy of AppTables on Table.TableList that nothing uses: AppTables.cs is the one built (see README)
using Table;

/// <summary>
/// Central registry of the game data tables. Every table is null until Initialize runs, and each
/// one is read from its own text asset.
/// </summary>
public static class AppTables
{
	#region field

	/// <summary>
	/// These references stay null until Initialize. Destroy unloads the containers but does not
	/// null them.
	/// </summary>
	private static TableList<TBL_STRING>				tblString;
	private static TableList<TBL_UPGRADE>				tblUpgrade;
	private static TableList<TBL_EVOLUTION>				tblEvolution;
	private static TableList<TBL_PLAYER_INIT_STAT>		tblPlayerInitStat;
	private static TableList<TBL_PLAYER_GROWTH_SFORM>	tblPlayerGrowthStat;
	private static TableList<TBL_PLAYER_ABILITY>		tblAbility;
	private static TableList<TBL_STARTING_UP_ABILITY>	tblStartUpAbility;
	private static TableList<TBL_PLAYER_NAME>			tblPlayerName;
	private static TableList<TBL_PLAYERODDS>			tblPlayerOdds;
	private static TableList<TBL_TRAINING_POINT_MMR>	tblTrainingPointMMR;
	private static TableList<TBL_TEAM_PLAYER_INIT>		tblPlayerInit;
	private static TableList<TBL_PITCHER_ABILITY>		tblPitcherAbility;
	private static TableList<TBL_CATCHER_ABILITY>		tblCatcherAbility;
	private static TableList<TBL_FIELDER_ABILITY>		tblFielderAbility;
	private static TableList<TBL_BATTER_ABILITY>		tblBatterAbility;
	private static TableList<TBL_APTITUDE_RANK>			tblAptitude;
	private static TableList<TBL_SKILLCARD_PITCHER>		tblSkillcardPitcher;
	private static TableList<TBL_SKILLCARD_FIELDER>		tblSkillcardFielder;
	private static TableList<TBL_SKILLCARD_BATTER>		tblSkillcardBatter;
	private static TableList<TBL_SKILLCARD_RUNNER>		tblSkillcardRunner;
	private static TableList<TBL_SKILLCARD_SELLPRICE>	tblSkillcardSell;
	private static TableList<TBL_SKILLCARD_DECK>		tblSkillcardDeck;
	private static TableList<TBL_PLAYERCARD_BOOST>		tblPlayercardBoost;
	private static TableList<TBL_PLAYER_NAME_COUNTRY>	tblPlayerNameCountry;
	private static TableList<TBL_PLAYER_NAME_NATIVE>	tblPlayerNameNative;
	private static TableList<TBL_CIRCUMSTANCE>			tblClimate;
	private static TableList<TBL_FATIGUE>				tblFatigue;
	private static TableList<TBL_CARDSET>				tblCardSet;
	private static TableList<TBL_CARDSET_REWARD>		tblCardSetReward;
	private static TableList<TBL_RANDOM_BOX_ITEM>		tblCardSetRewardRandomItem;
	private static TableList<TBL_CARDSET_NATION>		tblCardSetNation;
	private static TableList<TBL_CARDSET_TEAM>			tblCardSetTeam;
	private static TableList<TBL_NATION>				tblNation;
	private static TableList<TBL_NATION_DETAIL>			tblNationDetail;
	private static TableList<TBL_NATION_ONLY_TWPLAYER>	tblNationTaiwan;
	private static TableList<TBL_ITEM>					tblItem;
	private static TableList<TBL_ITEM_EQUIP>			tblItemEquip;
	private static TableList<TBL_ITEM_USE>				tblItemuse;
	private static TableList<TBL_EQUIPMENT_UPGRADE>		tblEquipmentUpgrade;
	private static TableList<TBL_EQUIPMENT_UPGRADE_MVP>	tblEquipmentUpgradeMVP;
	private static TableList<TBL_EQUIPMENT>				tblEquipment;
	private static TableList<TBL_EQUIPMENT_GROUP>		tblEquipmentGroup;
	private static TableList<TBL_EQUIPMENT_FROZEN>		tblEquipmentFrozen;
	private static TableList<TBL_ITEM_BOTHSIDES>		tblItemBothsides;
	private static TableList<TBL_CHARACTERSTAT>			tblCharacterstat;
	private static TableList<TBL_MANAGERSKILL>			tblManagerskill;
	private static TableList<TBL_STAR_POWER>			tblStarPower;
	private static TableList<TBL_PLAYER_MODIFIER>		tblPlayerModifier;
	private static TableList<TBL_TEAM_PALYER_ID>		tblTeamPlayerID;
	private static TableList<TBL_AGE>					tblAge;
	private static TableList<TBL_BANNER>				tblBanner;
	private static TableList<TBL_LOGINCAMPAIGN>			tblLoginCampaign;
	private static TableList<TBL_SCOUT_DATA>			tblScout;
	private static TableList<TBL_DRAFT>					tblDraft;
	private static TableList<TBL_BROADCAST>				tblBrocast;
	private static TableList<TBL_TUBE_DATA>				tblTube;
	private static TableList<TBL_ROULETTE>				tblRoutlette;
	private static TableList<TBL_ADVENTURE>				tblAdventure;
	private static TableList<TBL_BATTERY_AI_DRAFT>		tblBatteryDraft;
	private static TableList<TBL_OUTOFCONTROL>			tblOutControl;
	private static TableList<TBL_COMPENSATION_ITEM>		tblCompensationItem;
	private static TableList<TBL_COMPENSATION_REWARD>	tblCompensationReward;

	#endregion field


	#region property

	/// <summary>
	/// Read-only access to the loaded tables. Before Initialize these return null. After Destroy
	/// they still return the same, now unloaded, container objects.
	/// </summary>
	public static TableList<TBL_STRING>					STRING				{ get { return tblString; } }
	public static TableList<TBL_UPGRADE>				UPGRADE				{ get { return tblUpgrade; } }
	public static TableList<TBL_EVOLUTION>				EVOLUTION			{ get { return tblEvolution; } }
	public static TableList<TBL_PLAYER_INIT_STAT>		PLAYER_INIT_STAT	{ get { return tblPlayerInitStat; } }
	public static TableList<TBL_PLAYER_GROWTH_SFORM>	PLAYER_GROWTH_STAT	{ get { return tblPlayerGrowthStat; } }
	public static TableList<TBL_PLAYER_ABILITY>			PLAYER_ABILITY		{ get { return tblAbility; } }
	public static TableList<TBL_STARTING_UP_ABILITY>	STARTING_UP			{ get { return tblStartUpAbility; } }
	public static TableList<TBL_PLAYER_NAME>			PLAYER_NAME			{ get { return tblPlayerName; } }
	public static TableList<TBL_PLAYERODDS>				PLAYERODDS			{ get { return tblPlayerOdds; } }
	public static TableList<TBL_TRAINING_POINT_MMR>		TRAINING_MMR		{ get { return tblTrainingPointMMR; } }
	public static TableList<TBL_TEAM_PLAYER_INIT>		TEAM_PLAYER_INIT	{ get { return tblPlayerInit; } }
	public static TableList<TBL_PITCHER_ABILITY>		PITCHER_ABILITY		{ get { return tblPitcherAbility; } }
	public static TableList<TBL_CATCHER_ABILITY>		CATCHER_ABILITY		{ get { return tblCatcherAbility; } }
	public static TableList<TBL_FIELDER_ABILITY>		FIELDER_ABILITY		{ get { return tblFielderAbility; } }
	public static TableList<TBL_BATTER_ABILITY>			BATTER_ABILITY		{ get { return tblBatterAbility; } }
	public static TableList<TBL_APTITUDE_RANK>			APTITUDE_RANK		{ get { return tblAptitude; } }
	public static TableList<TBL_SKILLCARD_PITCHER>		SKILLCARD_PITCHER	{ get { return tblSkillcardPitcher; } }
	public static TableList<TBL_SKILLCARD_FIELDER>		SKILLCARD_FIELDER	{ get { return tblSkillcardFielder; } }
	public static TableList<TBL_SKILLCARD_BATTER>		SKILLCARD_BATTER	{ get { return tblSkillcardBatter; } }
	public static TableList<TBL_SKILLCARD_RUNNER>		SKILLCARD_RUNNER	{ get { return tblSkillcardRunner; } }
	public static TableList<TBL_SKILLCARD_SELLPRICE>	SKILLCARD_SELL		{ get { return tblSkillcardSell; } }
	public static TableList<TBL_SKILLCARD_DECK>			SKILLCARD_DECK		{ get { return tblSkillcardDeck; } }
	public static TableList<TBL_PLAYERCARD_BOOST>		PLAYERCARD_BOOST	{ get { return tblPlayercardBoost; } }
	public static TableList<TBL_PLAYER_NAME_COUNTRY>	PLAYER_COUNTRY		{ get { return tblPlayerNameCountry; } }
	public static TableList<TBL_PLAYER_NAME_NATIVE>		PLAYER_NATIVE		{ get { return tblPlayerNameNative; } }
	public static TableList<TBL_CIRCUMSTANCE>			CIRCUMSTANCE		{ get { return tblClimate; } }
	public static TableList<TBL_FATIGUE>				FATIGUE				{ get { return tblFatigue; } }
	public static TableList<TBL_CARDSET>				CARDSET				{ get { return tblCardSet; } }
	public static TableList<TBL_CARDSET_REWARD>			CARDSET_REWARD		{ get { return tblCardSetReward; } }
	public static TableList<TBL_RANDOM_BOX_ITEM>		CARDSET_RD_BOX_ITEM	{ get { return tblCardSetRewardRandomItem; } }
	public static TableList<TBL_CARDSET_NATION>			CARDSET_NATION		{ get { return tblCardSetNation; } }
	public static TableList<TBL_CARDSET_TEAM>			CARDSET_TEAM		{ get { return tblCardSetTeam; } }
	public static TableList<TBL_NATION>					NATION				{ get { return tblNation; } }
	public static TableList<TBL_NATION_DETAIL>			NATION_DETAIL		{ get { return tblNationDetail; } }
	public static TableList<TBL_NATION_ONLY_TWPLAYER>	NATION_TW_PLAYER	{ get { return tblNationTaiwan; } }
	public static TableList<TBL_ITEM>					ITEM				{ get { return tblItem; } }
	public static TableList<TBL_ITEM_EQUIP>				ITEM_EQUIP			{ get { return tblItemEquip; } }
	public static TableList<TBL_ITEM_USE>				ITEM_USE			{ get { return tblItemuse; } }
	public static TableList<TBL_EQUIPMENT_UPGRADE>		EQUIP_UPGRADE		{ get { return tblEquipmentUpgrade; } }
	public static TableList<TBL_EQUIPMENT_UPGRADE_MVP>	EQUIP_MVP			{ get { return tblEquipmentUpgradeMVP; } }
	public static TableList<TBL_EQUIPMENT>				EQUIPMENT			{ get { return tblEquipment; } }
	public static TableList<TBL_EQUIPMENT_GROUP>		EQUIP_GROUP			{ get { return tblEquipmentGroup; } }
	public static TableList<TBL_EQUIPMENT_FROZEN>		EQUIP_FROZEN		{ get { return tblEquipmentFrozen; } }
	public static TableList<TBL_ITEM_BOTHSIDES>			ITEM_BOTHSIDES		{ get { return tblItemBothsides; } }
	public static TableList<TBL_CHARACTERSTAT>			CHARACTERSTAT		{ get { return tblCharacterstat; } }
	public static TableList<TBL_MANAGERSKILL>			MANAGERSKILL		{ get { return tblManagerskill; } }
	public static TableList<TBL_STAR_POWER>				STAR_POWER			{ get { return tblStarPower; } }
	public static TableList<TBL_PLAYER_MODIFIER>		PLAYER_MODIFIER		{ get { return tblPlayerModifier; } }
	public static TableList<TBL_TEAM_PALYER_ID>			TEAM_PLAYER_ID		{ get { return tblTeamPlayerID; } }
	/// <summary>
	/// The property is named MIN_AGE but returns the TBL_AGE table as a whole.
	/// </summary>
	public static TableList<TBL_AGE>					MIN_AGE				{ get { return tblAge; } }
	public static TableList<TBL_BANNER>					BANNER				{ get { return tblBanner; } }	
	public static TableList<TBL_LOGINCAMPAIGN>			LOGIN_CAMP			{ get { return tblLoginCampaign; } }
	public static TableList<TBL_SCOUT_DATA>				SCOUT				{ get { return tblScout; } }
	public static TableList<TBL_DRAFT>					DRAFT				{ get { return tblDraft; } }
	public static TableList<TBL_BROADCAST>				BROADCAST			{ get { return tblBrocast; } }
	public static TableList<TBL_TUBE_DATA>				TUBE				{ get { return tblTube; } }
	public static TableList<TBL_ROULETTE>				ROULETTE			{ get { return tblRoutlette; } }
	public static TableList<TBL_ADVENTURE>				ADVENTURE			{ get { return tblAdventure; } }
	public static TableList<TBL_BATTERY_AI_DRAFT>		BAT_AI_DRAFT		{ get { return tblBatteryDraft; } }
	public static TableList<TBL_OUTOFCONTROL>			OUT_OF_CONTROL		{ get { return tblOutControl; } }
	public static TableList<TBL_COMPENSATION_ITEM>		COMP_ITEM			{ get { return tblCompensationItem; } }
	public static TableList<TBL_COMPENSATION_REWARD>	COMP_REWARD			{ get { return tblCompensationReward; } }

	#endregion property


	#region access

	/// <summary>
	/// Loads every table synchronously, one after another, and always returns true. Calling it
	/// again replaces each container with a fresh one; the earlier ones are not unloaded here.
	/// </summary>
	public static bool Initialize()
	{
		// Each load only reads its own file and assigns its own field. The order below therefore
		// only matters for the order in which files are read.
		tblString				= LoadTable<TBL_STRING>();
		tblUpgrade				= LoadTable<TBL_UPGRADE>();
		tblEvolution			= LoadTable<TBL_EVOLUTION>();
		tblPlayerInitStat		= LoadTable<TBL_PLAYER_INIT_STAT>();
		tblPlayerGrowthStat		= LoadTable<TBL_PLAYER_GROWTH_SFORM>();
		tblAbility				= LoadTable<TBL_PLAYER_ABILITY>();
		tblStartUpAbility		= LoadTable<TBL_STARTING_UP_ABILITY>();
		tblPlayerName			= LoadTable<TBL_PLAYER_NAME>();
		tblPlayerOdds			= LoadTable<TBL_PLAYERODDS>();
		tblTrainingPointMMR		= LoadTable<TBL_TRAINING_POINT_MMR>();
		tblPlayerInit			= LoadTable<TBL_TEAM_PLAYER_INIT>();
		tblPitcherAbility		= LoadTable<TBL_PITCHER_ABILITY>();
		tblCatcherAbility		= LoadTable<TBL_CATCHER_ABILITY>();
		tblFielderAbility		= LoadTable<TBL_FIELDER_ABILITY>();
		tblBatterAbility		= LoadTable<TBL_BATTER_ABILITY>();
		tblAptitude				= LoadTable<TBL_APTITUDE_RANK>();
		tblSkillcardPitcher		= LoadTable<TBL_SKILLCARD_PITCHER>();
		tblSkillcardFielder		= LoadTable<TBL_SKILLCARD_FIELDER>();
		tblSkillcardBatter		= LoadTable<TBL_SKILLCARD_BATTER>();
		tblSkillcardRunner		= LoadTable<TBL_SKILLCARD_RUNNER>();
		tblSkillcardSell		= LoadTable<TBL_SKILLCARD_SELLPRICE>();
		tblSkillcardDeck		= LoadTable<TBL_SKILLCARD_DECK>();
		tblPlayercardBoost		= LoadTable<TBL_PLAYERCARD_BOOST>();
		tblPlayerNameCountry	= LoadTable<TBL_PLAYER_NAME_COUNTRY>();
		tblPlayerNameNative		= LoadTable<TBL_PLAYER_NAME_NATIVE>();
		tblClimate				= LoadTable<TBL_CIRCUMSTANCE>();
		tblFatigue				= LoadTable<TBL_FATIGUE>();
		tblCardSet				= LoadTable<TBL_CARDSET>();
		tblCardSetReward		= LoadTable<TBL_CARDSET_REWARD>();
		// The field name refers to card-set rewards, but the table type loaded is
		// TBL_RANDOM_BOX_ITEM. It is exposed as CARDSET_RD_BOX_ITEM.
		tblCardSetRewardRandomItem = LoadTable<TBL_RANDOM_BOX_ITEM>();
		tblCardSetNation		= LoadTable<TBL_CARDSET_NATION>();
		tblCardSetTeam			= LoadTable<TBL_CARDSET_TEAM>();
		tblNation				= LoadTable<TBL_NATION>();
		tblNationDetail			= LoadTable<TBL_NATION_DETAIL>();
		// This field holds TBL_NATION_ONLY_TWPLAYER and is exposed as NATION_TW_PLAYER.
		tblNationTaiwan			= LoadTable<TBL_NATION_ONLY_TWPLAYER>();
		tblItem					= LoadTable<TBL_ITEM>();
		tblItemEquip			= LoadTable<TBL_ITEM_EQUIP>();
		tblItemuse				= LoadTable<TBL_ITEM_USE>();
		tblEquipmentUpgrade		= LoadTable<TBL_EQUIPMENT_UPGRADE>();
		tblEquipmentUpgradeMVP	= LoadTable<TBL_EQUIPMENT_UPGRADE_MVP>();
		tblEquipment			= LoadTable<TBL_EQUIPMENT>();
		tblEquipmentGroup		= LoadTable<TBL_EQUIPMENT_GROUP>();
		tblEquipmentFrozen		= LoadTable<TBL_EQUIPMENT_FROZEN>();
		tblItemBothsides		= LoadTable<TBL_ITEM_BOTHSIDES>();
		tblCharacterstat		= LoadTable<TBL_CHARACTERSTAT>();
		tblManagerskill			= LoadTable<TBL_MANAGERSKILL>();
		tblStarPower			= LoadTable<TBL_STAR_POWER>();
		tblPlayerModifier		= LoadTable<TBL_PLAYER_MODIFIER>();
		tblTeamPlayerID			= LoadTable<TBL_TEAM_PALYER_ID>();
		tblAge					= LoadTable<TBL_AGE>();
		tblBanner				= LoadTable<TBL_BANNER>();
		tblLoginCampaign		= LoadTable<TBL_LOGINCAMPAIGN>();
		tblScout				= LoadTable<TBL_SCOUT_DATA>();
		tblDraft				= LoadTable<TBL_DRAFT>();
		tblBrocast				= LoadTable<TBL_BROADCAST>();
		tblTube					= LoadTable<TBL_TUBE_DATA>();
		tblRoutlette			= LoadTable<TBL_ROULETTE>();
		tblAdventure			= LoadTable<TBL_ADVENTURE>();
		tblBatteryDraft			= LoadTable<TBL_BATTERY_AI_DRAFT>();
		tblOutControl			= LoadTable<TBL_OUTOFCONTROL>();
		tblCompensationItem		= LoadTable<TBL_COMPENSATION_ITEM>();
		tblCompensationReward	= LoadTable<TBL_COMPENSATION_REWARD>();

		return true;
	}

	/// <summary>
	/// Unloads every table Initialize loaded. It is safe to call before Initialize, because
	/// UnloadTable skips null containers.
	/// </summary>
	public static void Destroy()
	{
		// Same order as Initialize. The fields keep their references afterwards, so they are not
		// reset to null.
		UnloadTable(tblString);
		UnloadTable(tblUpgrade);
		UnloadTable(tblEvolution);
		UnloadTable(tblPlayerInitStat);
		UnloadTable(tblPlayerGrowthStat);
		UnloadTable(tblAbility);
		UnloadTable(tblStartUpAbility);
		UnloadTable(tblPlayerName);
		UnloadTable(tblPlayerOdds);
		UnloadTable(tblTrainingPointMMR);
		UnloadTable(tblPlayerInit);
		UnloadTable(tblPitcherAbility);
		UnloadTable(tblCatcherAbility);
		UnloadTable(tblFielderAbility);
		UnloadTable(tblBatterAbility);
		UnloadTable(tblAptitude);
		UnloadTable(tblSkillcardPitcher);
		UnloadTable(tblSkillcardFielder);
		UnloadTable(tblSkillcardBatter);
		UnloadTable(tblSkillcardRunner);
		UnloadTable(tblSkillcardSell);
		UnloadTable(tblSkillcardDeck);
		UnloadTable(tblPlayercardBoost);
		UnloadTable(tblPlayerNameCountry);
		UnloadTable(tblPlayerNameNative);
		UnloadTable(tblClimate);
		UnloadTable(tblFatigue);
		UnloadTable(tblCardSet);
		UnloadTable(tblCardSetReward);
		UnloadTable(tblCardSetRewardRandomItem);
		UnloadTable(tblCardSetNation);
		UnloadTable(tblCardSetTeam);
		UnloadTable(tblNation);
		UnloadTable(tblNationDetail);
		UnloadTable(tblNationTaiwan);
		UnloadTable(tblItem);
		UnloadTable(tblItemEquip);
		UnloadTable(tblItemuse);
		UnloadTable(tblEquipmentUpgrade);
		UnloadTable(tblEquipmentUpgradeMVP);
		UnloadTable(tblEquipment);
		UnloadTable(tblEquipmentGroup);
		UnloadTable(tblEquipmentFrozen);
		UnloadTable(tblItemBothsides);
		UnloadTable(tblCharacterstat);
		UnloadTable(tblManagerskill);
		UnloadTable(tblStarPower);
		UnloadTable(tblPlayerModifier);
		UnloadTable(tblTeamPlayerID);
		UnloadTable(tblAge);
		UnloadTable(tblBanner);
		UnloadTable(tblLoginCampaign);
		UnloadTable(tblScout);
		UnloadTable(tblDraft);
		UnloadTable(tblBrocast);
		UnloadTable(tblTube);
		UnloadTable(tblRoutlette);
		UnloadTable(tblAdventure);
		UnloadTable(tblBatteryDraft);
		UnloadTable(tblOutControl);
		UnloadTable(tblCompensationItem);
		UnloadTable(tblCompensationReward);
	}

	#endregion access


	#region private

	/// <summary>
	/// Builds an empty container with room for 10 entries, then fills it from the asset named after
	/// the row type. For example, TBL_ITEM is read from Config.AssetFilename("TBL_ITEM") under
	/// Config.currAssetPath. Renaming a TBL_ type therefore changes which file is read.
	/// </summary>
	static TableList<T> LoadTable<T>(int capacity = 10) where T : ITable, new()
	{
		TableList<T> container = new TableList<T>(capacity, null);
		// The path depends on Config.currAssetPath, so the asset path must already be configured
		// before any table loads.
		string data = AppResource.GetTextFile(Config.currAssetPath, Config.AssetFilename(typeof(T).Name));
		container.Load(data, false);
		return container;
	}

	/// <summary>
	/// A null container means the table was never loaded. It is skipped rather than dereferenced.
	/// </summary>
	static void UnloadTable<T>(TableList<T> container) where T : ITable, new()
	{
		if (container != null)
			container.Unload();
	}

	#endregion private
}
#endif
