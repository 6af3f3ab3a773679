/// <summary>
/// Holds the homerun screens, one slot a sub-scene type.
/// </summary>
public class HomerunSceneUI : UIManager
{
	public override void Init()
	{
		// Makes one slot for each sub-scene type before base.Init. The Active and Inactive calls
		// below pick their slot by the type's number.
		NewBases((int)HomerunSubScene.Type.Max);
		base.Init();
	}

	/// <summary>
	/// The main and start screens each take the slot of their own sub-scene type and a prefab path
	/// under Homerun.
	/// </summary>
	public HomerunMainSceneUI ActiveHomerunMainUI() { return Active<HomerunMainSceneUI>((int)HomerunSubScene.Type.HomerunMain, new UIResc("Homerun/HomerunMainSceneUI"), gameObject); }
	public void InactiveHomerunMainUI() { Inactive<HomerunMainSceneUI>((int)HomerunSubScene.Type.HomerunMain); }

	public HomerunStartSceneUI ActiveHomerunStartUI() { return Active<HomerunStartSceneUI>((int)HomerunSubScene.Type.HomerunStart, new UIResc("Homerun/HomerunStartSceneUI"), gameObject); }
	public void InactiveHomerunStartUI() { Inactive<HomerunStartSceneUI>((int)HomerunSubScene.Type.HomerunStart); }
}
