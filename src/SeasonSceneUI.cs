/// <summary>
/// Holds the season screens, one slot a sub-scene type.
/// </summary>
public class SeasonSceneUI : UIManager
{
	public override void Init()
	{
		// One slot per sub-scene type below Max (11 slots), reserved before base.Init; each
		// Active/Inactive pair below indexes its slot by its type's number.
		NewBases((int)SeasonSubScene.Type.Max);
		base.Init();
	}

	public SeasonCreateSceneUI ActiveSeasonCreateUI()
	{
		// The screen is loaded from its prefab under Season/ and parented to this UI's gameObject.
		return Active<SeasonCreateSceneUI>((int)SeasonSubScene.Type.SeasonCreate, new UIResc("Season/SeasonCreateSceneUI"), gameObject);
	}

	public void InactiveSeasonCreateUI()
	{
		// Hides the screen held in the same slot that ActiveSeasonCreateUI filled.
		Inactive<SeasonCreateSceneUI>((int)SeasonSubScene.Type.SeasonCreate);
	}

	public SeasonMainSceneUI ActiveSeasonMainUI()
	{
		return Active<SeasonMainSceneUI>((int)SeasonSubScene.Type.SeasonMain, new UIResc("Season/SeasonMainSceneUI"), gameObject);
	}

	public void InactiveSeasonMainUI()
	{
		Inactive<SeasonMainSceneUI>((int)SeasonSubScene.Type.SeasonMain);
	}

	public SeasonMatchResultSceneUI ActiveMatchResultUI()
	{
		return Active<SeasonMatchResultSceneUI>((int)SeasonSubScene.Type.MatchResult, new UIResc("Season/SeasonMatchResultSceneUI"), gameObject);
	}

	public void InactiveMatchResultUI()
	{
		Inactive<SeasonMatchResultSceneUI>((int)SeasonSubScene.Type.MatchResult);
	}

	public SeasonHRDerbyResultSceneUI ActiveHRDerbyResultUI()
	{
		// Only Create, Main, MatchResult and HRDerbyResult have screens here; the other slots stay
		// empty.
		return Active<SeasonHRDerbyResultSceneUI>((int)SeasonSubScene.Type.HRDerbyResult, new UIResc("Season/SeasonHRDerbyResultSceneUI"), gameObject);
	}

	public void InactiveHRDerbyResultUI()
	{
		Inactive<SeasonHRDerbyResultSceneUI>((int)SeasonSubScene.Type.HRDerbyResult);
	}
}
