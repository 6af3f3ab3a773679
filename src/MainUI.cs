/*
 * Builds and owns the single persistent UI root. Initialize loads the main prefab, finds or adds
 * its UIManager, publishes it as UIManager.uiMainMgr and registers the always-present panels into
 * fixed slots. The other methods are thin wrappers that turn a UI enum value into a slot index on
 * that manager. ActiveUI with a resource calls Initialize itself when no manager exists yet.
 * goRoot is the parent every panel is created under; CleanUIs drops non-static panels and Destroy
 * tears the root down.
 */
using UnityEngine;

public static class MainUI
{
	public static bool Initialize()
	{
		RefreshUI.Initialize();

		var obj = UIManager.MakeOBJ(new UIResc("Common/MainUI"));
		if (null == obj)
		{
			Debug.LogError("[UI] MainUI object load failed!");
			return false;
		}

		// goRoot is picked only while it is unset, so a later Initialize keeps the parent found
		// first. The "UI Objects" child is preferred, and the prefab root is the fallback.
		if (null == goRoot)
		{
			goRoot = GameObjectUtil.FindChildByName(obj, "UI Objects");
			if (null == goRoot)
			{
				goRoot = obj;
			}
		}

		var ui = obj.GetComponentInChildren<UIManager>();
		if (null == ui)
		{
			ui = obj.AddComponent<UIManager>();
		}

		if (null == ui) 
		{
			Debug.LogError("[UI] MainUI's UIManager load failed!");
			return false;
		}

		UIManager.uiMainMgr = ui;

		// Keeps the root, and every panel parented under it, alive across scene loads; Destroy is
		// the path that removes it.
		Object.DontDestroyOnLoad(obj);

		// Reserves 184 slots. CleanUIs walks the same 184 indices, so the two numbers must change
		// together.
		ui.NewBases(184);
		ui.Init();

		ImageFxUI.main = ui.Add<ImageFxUI>((int)UI.ImageFx, ImageFxUI.Create(ImageFxUI.ID.IFXImageFade), goRoot);
		MessageUI.main = ui.AddByMake<MessageUI>((int)UI.Message, new UIResc("Common/MessageUI"), goRoot);
		WaitingUI.main = ui.AddByMake<WaitingUI>((int)UI.Waiting, new UIResc("Common/WaitingUI"), goRoot);

		MessageBoxUI.main		= ui.AddByMake<MessageBoxUI>((int)UI.MessageBox, new UIResc("BoxUI/MessageBox"),goRoot );
		MainBottomUI.main		= ui.AddByMake<MainBottomUI>((int)UI.MainBottomUI, new UIResc("Common/MainBottomUI"),goRoot );
		MainTopUI.main			= ui.AddByMake<MainTopUI>((int)UI.MainTopUI, new UIResc("Common/MainTopUI"),goRoot );
		
		return true;
	}

	public static void Destroy()
	{
		RefreshUI.Destroy();
		if (null == UIManager.uiMainMgr)
		{
			return;
		}

		MessageUI.main			= null;
		WaitingUI.main			= null;

		Object.Destroy(UIManager.uiMainMgr.gameObject);
		UIManager.uiMainMgr = null;
	}


	static GameObject goRoot = null;

	public static T ActiveUI<T>(UI type, UIResc resc, bool _active = false, bool _static = false) where T : UIBase
	{
		if( null == UIManager.uiMainMgr )
		{
			Initialize();
		}

		// The panel is created in its slot on first use and reused afterwards; a null result
		// leaves the active and static flags untouched.
		var ui = UIManager.uiMainMgr.Active<T>((int)type, resc, goRoot);
		if( ui != null)
		{
			ui.SetActive(_active);
			ui.SetStatic(_static);
		}
		
		return ui;
	}

	public static T ActiveUI<T>(UI type) where T : UIBase
	{
		var ui = UIManager.uiMainMgr.At<T>((int)type);
		if (null == ui)
		{
			return null;
		}
		ui.SetActive(true);
		return ui;
	}

	public static T InactiveUI<T>(UI type) where T : UIBase
	{
		if (null == UIManager.uiMainMgr)
		{
			return null;
		}
		return UIManager.uiMainMgr.Inactive<T>((int)type);
	}

	public static T GetUI<T>(UI type) where T : UIBase
	{
		return UIManager.uiMainMgr.At<T>((int)type);
	}

	/// <summary>
	/// 액티브가 된 UI 여부
	/// </summary>
	public static bool IsActiveUI(UI type)
	{
		var ui = UIManager.uiMainMgr.At((int)type);
		if (null != ui && ui.isActive) 
			return true;

		return false;
	}

	public static void RemoveUI(UI type)
	{
		UIManager.uiMainMgr.Remove((int)type);
	}

	public static void CleanUIs()
	{
		if (null == UIManager.uiMainMgr)
		{
			return;
		}
		// Static panels survive this pass, and every other panel present in a slot is removed.
		for (int i = 0; i < 184; ++i)
		{
			var ui = UIManager.uiMainMgr.At(i);
			if (null != ui && !ui.isStatic)
			{
				UIManager.uiMainMgr.Remove(i);
			}
		}

		RefreshUI.Remove();
	}

	public static void ShutsUIs()
	{
		if (null == UIManager.uiMainMgr)
		{
			return;
		}
		UIManager.uiMainMgr.ShutsAll();
	}

	public static void ApplyCameraClear(CameraClearFlags flag )
	{
		if (null != UIManager.uiMainMgr.uiCamera)
		{
			UIManager.uiMainMgr.uiCamera.clearFlags = flag;
		}
	}
}
