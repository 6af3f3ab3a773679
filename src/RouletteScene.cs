/*
 * Drives the roulette screen. On Start it registers itself with AppScene, creates a
 * RouletteSceneProtocol bound to this scene, opens the roulette UI hidden, and requests lucky info
 * from the server. Server replies come back through the protocol into Apply, Refresh or Adjust,
 * and the first Apply makes the UI visible. Update sends a timed refresh and, after the scene has
 * been applied, asks for lucky info again when the free timer runs out outside free mode.
 * OnDestroy unhooks the protocol and clears the UIs.
 */
using UnityEngine;
using System;

using Manage;
using Net;

public class RouletteScene : MonoBehaviour, IScene
{
	#region private variant

	//---------------------------------------------------------------------------------------------
	//--[margin]------------------------
	private float prevAdjustTime = 0f;
    /// <summary>
    /// Seconds between timed refresh sends. With prevAdjustTime 10, the next send happens on the
    /// first frame after Time.time passes 15.
    /// </summary>
    private float adjustSec = 5f;
	//--[scene state]-------------------

    private bool isApply = false;
    /// <summary>
    /// Stops R_LUCKY_INFO from being sent every frame while the free timer sits at zero. Apply
    /// clears it once new info has arrived.
    /// </summary>
    private bool isFreeSecRefresh = false;

		//--[scene ui]----------------------
	public RouletteSceneUI										sceneUI				{ get; private set; }
		//--[scene protocol]----------------
	public RouletteSceneProtocol							sceneProtocol		{ get; private set; }

	//  Singleton : RouletteManager
	public RouletteManager							rouletteMgr		{ get { return Singleton<RouletteManager>.Inst; } } 

	private int														luckyIdx			{ get { return rouletteMgr.luckyIdx; } }

	//---------------------------------------------------------------------------------------------
    
    #endregion
  
    #region private local function

    //---------------------------------------------------------------------------------------------
    //--[unity base]------------
	//  unity callback
	private void Start()
	{
		AppScene.Push(this);

		Initialize();    
	} 

	private void OnDestroy()
	{
		Destroy();
	}

	private void Update()
	{
		// The first timed refresh comes adjustSec seconds after Initialize, because Initialize
		// seeds prevAdjustTime.
		if (adjustSec + prevAdjustTime < Time.time)
		{
			sceneProtocol.OnSend_N_LUCKY_REFRESH(luckyIdx);
			prevAdjustTime = Time.time;
		}

		if (isApply && !isFreeSecRefresh)
		{
			// The check runs only outside free mode and only once the remaining free seconds reach
			// zero or below.
			if (!rouletteMgr.isFreeMode && 0d >= rouletteMgr.freeTimer.totalSeconds)
			{
				sceneProtocol.OnSend_R_LUCKY_INFO();
				isFreeSecRefresh = true;
			}
		}
	}

	//  back calback
	public bool OnBack()
	{
		// With no UI, back is reported as not handled.
		if (null == sceneUI)
		{
			return false;
		}

		// While the ball animation plays, back is consumed and nothing closes.
		if (sceneUI.IsPlayBall())
		{
			return true;
		}

		return sceneUI.Shuts();
	}
	
	//  move calback
	public bool OnMove(int subScene)
	{
        return true;
	}
	
	//---------------------------------------------------------------------------------------------	
	//  scene process
	private bool Initialize()
	{
		prevAdjustTime = Time.time;

		//--[scene protocol initialize]---------
		sceneProtocol = new RouletteSceneProtocol();
		if (!sceneProtocol.Initialize(this))
		{ }

    //--[set scene ui]--------------------------------
    sceneUI = MainUI.ActiveUI<RouletteSceneUI>(UI.RouletteScene, new UIResc("Roulette/RouletteSceneUIX"));
    if (null != sceneUI)
    {
      sceneUI.onClickPlay = OnClickPlay;
      // The UI stays hidden until the first successful lucky-info reply reaches Apply.
      UIUtil.SetActive(sceneUI, false);
    }
		//--[set ui base]---------------------------------
		MainTopUI.Active(true);
		MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(936153));

		//--[send protocol]-------------------------------
		sceneProtocol.OnSend_R_LUCKY_INFO();

		return true;
	}

	private void Destroy()
	{
		//--[delete all scene protocol]--------------------
		if (null != sceneProtocol)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}

		//--[destroy scene]---
		if (null != sceneUI)
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}
	
	

    //---------------------------------------------------------------------------------------------

	public void Apply()
	{
		// The first call reveals the UI. Later calls only re-apply the data.
		if (!isApply)
		{
			UIUtil.SetActive(sceneUI, true);
			isApply = true;
		}

		sceneUI.Apply();

		isFreeSecRefresh = false;
	}

	public void Refresh()
	{
		sceneUI.Refresh();
	}

    public void Adjust()
    {
        sceneUI.Adjust();
    }

    /// <summary>
    /// The UI calls this after the ball animation finishes. It forwards the selection to the
    /// server.
    /// </summary>
    void OnClickPlay(int nFree, int nGold, int nLuckyCount)
    {
        sceneProtocol.OnSend_R_LUCKY_BALL(nFree, nGold, nLuckyCount);
    }
    #endregion
}
