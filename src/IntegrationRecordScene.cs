using UnityEngine;
using Integration.Record;

/// <summary>
/// Root MonoBehaviour of the integrated records. It asks the server for the season record first;
/// the mode tabs load the other records, and each reply opens the sub-scene of its mode.
/// </summary>
public class IntegrationRecordScene : MonoBehaviour, IScene
{
	public IntegrationRecordSceneProtocol sceneProtocol { get; private set; }
	public IntegrationRecordSceneManager sceneMgr { get; private set; }
	public IntegrationRecordSceneUI sceneUI { get; private set; }

	public SetInfo setInfo { get; private set; }

	void Start()
	{
		AppScene.Push(this);
		Initialize();
	}

	void OnDestroy()
	{
		if (sceneProtocol != null) { sceneProtocol.Destroy(); sceneProtocol = null; }
		if (sceneMgr != null) { sceneMgr.Destroy(); sceneMgr = null; }
		if (setInfo != null) { setInfo.Destory(); setInfo = null; }
		if (sceneUI != null) { sceneUI = null; MainUI.CleanUIs(); }
	}

	void Update()
	{
		if (sceneMgr != null) sceneMgr.Update();
	}

	bool Initialize()
	{
		setInfo = new SetInfo();

		sceneProtocol = new IntegrationRecordSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new IntegrationRecordSceneManager();
		sceneMgr.Initialize(this);

		sceneUI = MainUI.ActiveUI<IntegrationRecordSceneUI>(UI.IntegrationRecordScene, new UIResc("IntegrationRecord/IntegrationRecordSceneUI"));
		if (sceneUI != null) sceneUI.onChange = OnChangeMode;

		MainTopUI.Active();
		MainBottomUI.Active(MainBottomUI.Type.Default, string.Empty);

		OnChangeMode(IntegrationRecordSubScene.Type.Season);
		return true;
	}

	public bool OnBack()
	{
		if (sceneMgr == null) return false;
		return sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		return sceneMgr != null;
	}

	/// <summary>
	/// A mode tab asks for that mode's record; the reply calls Apply.
	/// </summary>
	public void OnChangeMode(IntegrationRecordSubScene.Type type)
	{
		if (sceneProtocol == null) return;
		if (type == IntegrationRecordSubScene.Type.HomerunRace) sceneProtocol.OnSend_R_RECORD_HOMERUN();
		else sceneProtocol.OnSend_R_RECORD_LOAD((byte)SetInfo.ConvertByServerModeType(type));
	}

	/// <summary>
	/// Opens the sub-scene of the mode that setInfo holds and redraws the tabs.
	/// </summary>
	public void Apply()
	{
		if (sceneMgr == null || setInfo == null) return;
		if (sceneUI != null) sceneUI.SetToggleGroup(setInfo);
		IntegrationRecordSubScene.Type type = setInfo.modeType;
		if (type == IntegrationRecordSubScene.Type.None) type = IntegrationRecordSubScene.Type.Season;
		sceneMgr.Change(type, true);
	}
}
