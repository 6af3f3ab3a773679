/*
 * Runs an options panel with three tabs: game play settings, sound settings and a pitching guide.
 * Every value is read from and written to GameSetting. OnOpen calls Apply, which selects the game
 * tab and copies the stored settings into each ConfigItem row. The click and slide handlers then
 * write a row's new state back to GameSetting and re-sync that row. Volume rows pair a toggle,
 * which stores 0.5 or 0, with a slider, which stores any level; a level above zero counts as on.
 * Init subscribes the slider events with +=, so it should run once per instance, since each
 * further call adds every handler again.
 */
using System.Text;

using UnityEngine;

using Manage;
using Match;
using Unit;
using Utility = Manage.Utility;

public class GameOptionUI : UIBase, IGameStateUI
{
	[SerializeField] GameFailTutorialUI failTutorialUI;

	[SerializeField] UIToggle toggle_GameConfig;
	[SerializeField] GameObject group_GameConfig;
	[SerializeField] GameObject group_SoundConfig;
	[SerializeField] GameObject group_PitchingGuide;

	[SerializeField] UIGrid grid_Games;
	[SerializeField] ConfigItem item_Vibrate;
	[SerializeField] ConfigItem item_AutoThrow;
	[SerializeField] ConfigItem item_AutoRun;
	[SerializeField] ConfigItem item_TrailPitch;
	[SerializeField] ConfigItem item_TrailBatting;

	[SerializeField] UIGrid grid_Sounds;
	[SerializeField] ConfigItem item_BGM;
	[SerializeField] ConfigItem item_Effect;
	[SerializeField] ConfigItem item_Commantary;
	[SerializeField] ConfigItem item_CheerSong;
	[SerializeField] ConfigItem item_Logo;

	[SerializeField] StringUIs unit_strings = null;

	Bit32Flag soundFlag;

	/// <summary>
	/// SetActive(state) hides the panel for every state, so isActive is false here and the method
	/// returns; the panel is shown through OnOpen instead.
	/// </summary>
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if (!isActive) { return; }
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

    /// <summary>
    /// Looked up from Instance on each access, so it follows whichever game manager is current; the
    /// trail handlers use it.
    /// </summary>
    private GameManager gameMgr {
        get { 
			return Instance.gameMgr; 
		}
	}

	#region Game Option Property

	/// <summary>
	/// The play-option properties forward straight to GameSetting and cache nothing here, so a read
	/// after a write returns whatever GameSetting stored.
	/// </summary>
	bool isVibrate { 
		get { return GameSetting.IsVibrate; } 
		set { GameSetting.UpdateSetting(SettingType.Vivrate, value); } 
	}

	bool isAutoThrow { 
		get { return GameSetting.IsPlayOptionAutoThrow; } 
		set { GameSetting.UpdateSetting(SettingType.PlayOptionAutoThrow, value); } 
	}

	bool isAutoRun { 
		get { return GameSetting.IsPlayOptionAutoRunning; }
		set { GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, value); } 
	}

    bool isPitchTrail
    {
	    get { return GameSetting.IsPlayOptionPitchTrail;	}
        set { GameSetting.UpdateSetting(SettingType.PlayOptionPitchTrail, value); }
    }

    bool isBattingTrail
    {
        get { return GameSetting.IsPlayOptionBattingTrail; }
        set { GameSetting.UpdateSetting(SettingType.PlayOptionBattingTrail, value); }
    }

	#endregion
	#region Sound Option Property

	/// <summary>
	/// On/off for each sound row is not stored but derived from its level: for example 0.3 gives
	/// isBGM true and 0 gives false.
	/// </summary>
	float BGMVolume { 
		get { return GameSetting.fVolume_BGM; } 
		set { GameSetting.UpdateSetting(SettingType.Volume_BGM, value); } 
	}
	bool isBGM {
		get { return BGMVolume > 0f ? true : false; } 
	}

	float EffectVolume { 
		get { return GameSetting.fVolume_EFFECT; } 
		set { GameSetting.UpdateSetting(SettingType.Volume_EFFECT, value); }
	}
	bool isEffect {
		get { return EffectVolume > 0f ? true : false; } 
	}


	float CommantVolume { 
		get { return GameSetting.fVolume_COMMENTARY; } 
		set { GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, value); } 
	}
	bool isCommant {
		get { return CommantVolume > 0f ? true : false; }
	}

	float CheerVolume { 
		get { return GameSetting.fVolume_CHEERSONG; } 
		set { GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, value); } 
	}
	bool isCheer {
		get { return CheerVolume > 0f ? true : false; }
	}
	#endregion

    public override void Init()
    {
		base.Init();

		// Cheer song and logo rows swap with Config.isCYVERA, and the grid is repositioned afterwards
		// so the hidden row leaves no gap.
		if( item_CheerSong != null )
		{
			item_CheerSong.SetActive(!Config.isCYVERA);
		}

		if( item_Logo != null )
		{
			item_Logo.SetActive(Config.isCYVERA);
		}

		if( grid_Sounds != null )
		{
			grid_Sounds.Reposition();
		}

		// Wires the drag-finished preview sounds for the four volume sliders.
		ApplySound();
		ApplyStrings();
	}

    /// <summary>
    /// Closing cannot be refused: the panel is hidden and true is returned.
    /// </summary>
    public override bool Shuts()
    {
		OnClose();

		return true;
	}

    /// <summary>
    /// Resets the view to the game tab and fills every row from GameSetting. It only reads
    /// settings, so it can run on each open.
    /// </summary>
    public void Apply()
    {
		//게임옵션 디폴트로
		toggle_GameConfig.value = true;
		// The tab toggle is set for its look, and the groups are then switched directly by this
		// call.
		OnClickGameConfigToggle();


		if( item_Vibrate != null )
		{
			// Switch-only rows have no volume, so 0 is passed as the slider value; RefreshSlide
			// skips a row without a slider.
			item_Vibrate.Apply(isVibrate, 0f);
		}

		// Play Config
		if ( item_AutoThrow != null )
		{
			item_AutoThrow.Apply(isAutoThrow, 0f);
		}

		if ( item_AutoRun != null )
		{
			item_AutoRun.Apply(isAutoRun, 0f);
		}

		if ( item_TrailPitch != null )
		{
			item_TrailPitch.Apply(isPitchTrail, 0f);
		}

		if ( item_TrailBatting != null )
		{
			item_TrailBatting.Apply(isBattingTrail, 0f);
        }

		// Sound Config
		if ( item_BGM != null )
		{
			// Sound rows get both the derived on/off and the raw level: for example BGMVolume 0.3
			// shows the toggle on and the slider at 0.3.
			item_BGM.Apply(isBGM, BGMVolume);
		}

		if ( item_Effect != null )
		{
			item_Effect.Apply(isEffect, EffectVolume );
		}

		if ( item_Commantary != null )
		{
			item_Commantary.Apply(isCommant, CommantVolume );
		}

		if ( item_CheerSong != null)
		{
			item_CheerSong.Apply(isCheer, CheerVolume );
		}
	}


	/// <summary>
	/// item_BGM, item_Effect, item_Commantary, item_CheerSong and their sliders must all be
	/// assigned, because they are used here without null checks.
	/// </summary>
	void ApplySound()
	{
		item_BGM.slider_Object.onDragFinished += OnSlideSoundBGM;
		item_Effect.slider_Object.onDragFinished += OnSlideSoundEffect;
		item_Commantary.slider_Object.onDragFinished += OnSlideSoundCommant;
		item_CheerSong.slider_Object.onDragFinished += OnSlideSoundCheer;

	}

	/// <summary>
	/// Fills the 19 static labels of unit_strings, slots 0 to 18, each from a string id; the slot
	/// indices must stay in step with the order of labels held by unit_strings.
	/// </summary>
	void ApplyStrings()
	{
		StringUIs.SetLabel(unit_strings, 0, 910054, null);
		StringUIs.SetLabel(unit_strings, 1, 910055, null);
		StringUIs.SetLabel(unit_strings, 2, 910346, null);
		StringUIs.SetLabel(unit_strings, 3, 910051, null);
		StringUIs.SetLabel(unit_strings, 4, 910321, null);
		StringUIs.SetLabel(unit_strings, 5, 910052, null);
		StringUIs.SetLabel(unit_strings, 6, 910307, null);
		StringUIs.SetLabel(unit_strings, 7, 910053, null);
		StringUIs.SetLabel(unit_strings, 8, 910308, null);
		StringUIs.SetLabel(unit_strings, 9, 910056, null);
		StringUIs.SetLabel(unit_strings, 10, 910057, null);
		StringUIs.SetLabel(unit_strings, 11, 910058, null);
		StringUIs.SetLabel(unit_strings, 12, 910059, null);
		StringUIs.SetLabel(unit_strings, 13, 910038, null);
		StringUIs.SetLabel(unit_strings, 14, 910309, null);

		StringUIs.SetLabel(unit_strings, 15, 910384, null);
		StringUIs.SetLabel(unit_strings, 16, 910385, null);
		StringUIs.SetLabel(unit_strings, 17, 910386, null);
		StringUIs.SetLabel(unit_strings, 18, 910387, null);
	}

	#region Onclick Events

	/// <summary>
	/// Each open re-reads all settings through Apply, so changes made elsewhere since the last open
	/// are shown.
	/// </summary>
	public void OnOpen()
	{
		SetActive(true);
		Apply();
	}

    public void OnClose()
    {
		SetActive(false);
	}

	#region Game Option

	/// <summary>
	/// The toggle's new value is the source: it is stored, and the row's label and thumb button are
	/// then re-synced from the stored value. PlayVibrate reads GameSetting, so it runs whenever
	/// vibration ends up on, even if the row is unassigned.
	/// </summary>
	public void OnClickVibration()
	{
		if ( item_Vibrate != null && item_Vibrate.toggle_Object != null )
		{
			isVibrate = item_Vibrate.toggle_Object.value;
			item_Vibrate.RefreshToggle(isVibrate);
		}
		if(isVibrate == true)
			GameSetting.PlayVibrate();
	}

	/// <summary>
	/// Same pattern as vibration, but with no feedback call.
	/// </summary>
	public void OnClickAutoThrow()
	{
		if ( item_AutoThrow != null && item_AutoThrow.toggle_Object != null )
		{
			isAutoThrow = item_AutoThrow.toggle_Object.value;
			item_AutoThrow.RefreshToggle(isAutoThrow);
		}
	}

	public void OnClickAutoRun()
	{
		if ( item_AutoRun != null && item_AutoRun.toggle_Object != null )
		{
			isAutoRun = item_AutoRun.toggle_Object.value;
			item_AutoRun.RefreshToggle(isAutoRun);
		}
	}

    /// <summary>
    /// Stores the flag first so that isPitchTrail reads back the new value. Both trail flags are
    /// then sent to the ball manager, so the other flag is re-sent unchanged.
    /// </summary>
    public void OnClickPitchTrail()
    {
        if (item_TrailPitch != null && item_TrailPitch.toggle_Object != null)
        {
            isPitchTrail = item_TrailPitch.toggle_Object.value;
            item_TrailPitch.RefreshToggle(isPitchTrail);

            gameMgr.ballMgr.UpdateBallTrailConfig(isPitchTrail, isBattingTrail);
        }
    }

    /// <summary>
    /// Mirrors OnClickPitchTrail for the batting trail.
    /// </summary>
    public void OnClickBattingTrail()
    {
        if(item_TrailBatting != null && item_TrailBatting.toggle_Object != null)
        {
            isBattingTrail = item_TrailBatting.toggle_Object.value;
            item_TrailBatting.RefreshToggle(isBattingTrail);

            gameMgr.ballMgr.UpdateBallTrailConfig(isPitchTrail, isBattingTrail);
        }
    }

	#endregion
	#region Sound Option

	/// <summary>
	/// The toggle switches only between fixed levels: on stores 0.5 and off stores 0. Turning BGM
	/// off and on again therefore replaces a dragged level such as 0.8 with 0.5.
	/// AppSound.ApplySound is called after the stored volume changes, and the row then shows the
	/// toggle value and the new slider position.
	/// </summary>
	public void OnClickBGM()
	{
		if( item_BGM == null )
			return;

		if ( item_BGM.toggle_Object != null )
		{
			BGMVolume = item_BGM.toggle_Object.value == true ? 0.5f : 0f;
			AppSound.ApplySound();
			item_BGM.RefreshToggle(item_BGM.toggle_Object.value);
			item_BGM.RefreshSlide(BGMVolume);
		}
	}

	/// <summary>
	/// Same fixed 0.5 or 0 toggle as OnClickBGM, for effect volume.
	/// </summary>
	public void OnClickEffect()
	{
		if( item_Effect == null )
			return;

		if ( item_Effect.toggle_Object != null )
		{
			EffectVolume = item_Effect.toggle_Object.value == true ? 0.5f : 0f;
			AppSound.ApplySound();
			item_Effect.RefreshToggle(item_Effect.toggle_Object.value);
			item_Effect.RefreshSlide(EffectVolume );
		}
	}

	/// <summary>
	/// Same fixed 0.5 or 0 toggle as OnClickBGM, for commentary volume.
	/// </summary>
	public void OnClickCommantary()
	{
		if( item_Commantary == null )
			return;

		if ( item_Commantary.toggle_Object != null )
		{
			CommantVolume = item_Commantary.toggle_Object.value == true ? 0.5f : 0f;
			AppSound.ApplySound();
			item_Commantary.RefreshToggle(item_Commantary.toggle_Object.value);
			item_Commantary.RefreshSlide(CommantVolume);
		}
	}

	/// <summary>
	/// Same fixed 0.5 or 0 toggle as OnClickBGM, for cheer song volume.
	/// </summary>
	public void OnClickCheerSong()
	{
		if( item_CheerSong == null )
			return;

		if ( item_CheerSong.toggle_Object != null )
		{
			CheerVolume = item_CheerSong.toggle_Object.value == true ? 0.5f : 0f;
			AppSound.ApplySound();
			item_CheerSong.RefreshToggle(item_CheerSong.toggle_Object.value);
			item_CheerSong.RefreshSlide(CheerVolume );
		}
	}
	/// <summary>
	/// The slider is the source here: its level is stored as the BGM volume and the toggle is
	/// derived from it. Dragging to 0 turns the toggle off, and any level above 0 turns it on. The
	/// slider itself is not refreshed.
	/// </summary>
	public void OnSlideBGM()
	{
		if( item_BGM == null )
			return;

		if ( item_BGM.slider_Object != null )
		{
			BGMVolume = item_BGM.slider_Object.value;
			AppSound.ApplySound();
			item_BGM.RefreshToggle(item_BGM.slider_Object.value > 0f ? true : false);
		}
	}

	/// <summary>
	/// Same as OnSlideBGM, for effect volume.
	/// </summary>
	public void OnSlideEffect()
	{
		if( item_Effect == null )
			return;

		if ( item_Effect.slider_Object != null )
		{
			EffectVolume = item_Effect.slider_Object.value;
			AppSound.ApplySound();
			item_Effect.RefreshToggle(item_Effect.slider_Object.value > 0f ? true : false);
		}
	}

	/// <summary>
	/// Same as OnSlideBGM, for commentary volume.
	/// </summary>
	public void OnSlideCommantary()
	{
		if( item_Commantary == null )
			return;

		if ( item_Commantary.slider_Object != null )
		{
			CommantVolume = item_Commantary.slider_Object.value;
			AppSound.ApplySound();
			item_Commantary.RefreshToggle(item_Commantary.slider_Object.value > 0f ? true : false);
		}
	}

	/// <summary>
	/// Same as OnSlideBGM, for cheer song volume.
	/// </summary>
	public void OnSlideCheerSong()
	{
		if( item_CheerSong == null )
			return;

		if ( item_CheerSong.slider_Object != null )
		{
			CheerVolume = item_CheerSong.slider_Object.value;
			AppSound.ApplySound();
			item_CheerSong.RefreshToggle(item_CheerSong.slider_Object.value > 0f ? true : false);
		}
	}

	/// <summary>
	/// Runs when a BGM slider drag ends. It plays the Ok UI sound at the BGM volume read from
	/// GameSetting, not at the slider's value.
	/// </summary>
	public void OnSlideSoundBGM()
	{
		OnSlideSound(BGMVolume);
	}

	public void OnSlideSoundEffect()
	{
		OnSlideSound(EffectVolume);
	}

	public void OnSlideSoundCommant()
	{
		OnSlideSound(CommantVolume);
	}

	public void OnSlideSoundCheer()
	{
		OnSlideSound(CheerVolume);
	}

	/// <summary>
	/// The preview plays at the given level: for example a stored effect volume of 0.3 plays the Ok
	/// sound at 0.3, and 0 passes 0.
	/// </summary>
	void OnSlideSound(float volume)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, volume);
	}
	#endregion

	/// <summary>
	/// Each tab handler activates its own group and deactivates the other two.
	/// </summary>
	public void OnClickGameConfigToggle()
	{
		if (null != group_GameConfig) { UIUtil.SetActive(group_GameConfig, true); }
		if (null != group_GameConfig) { UIUtil.SetActive(group_SoundConfig, false); }
		if (null != group_GameConfig) { UIUtil.SetActive(group_PitchingGuide, false); }
	}

	public void OnClickSoundConfigToggle()
	{
		if (null != group_GameConfig) { UIUtil.SetActive(group_GameConfig, false); }
		if (null != group_GameConfig) { UIUtil.SetActive(group_SoundConfig, true); }
		if (null != group_GameConfig) { UIUtil.SetActive(group_PitchingGuide, false); }
	}

	/// <summary>
	/// Besides switching tabs, this refreshes failTutorialUI each time the guide tab is chosen.
	/// </summary>
	public void OnClickPitchingGuideToggle()
	{
		if (null != group_GameConfig) { UIUtil.SetActive(group_GameConfig, false); }
		if (null != group_GameConfig) { UIUtil.SetActive(group_SoundConfig, false); }
		if (null != group_GameConfig) { UIUtil.SetActive(group_PitchingGuide, true); }

		if (null != failTutorialUI)
        {
            failTutorialUI.Apply();
        }
    }
	#endregion

	/// <summary>
	/// Ignores the state and passes false, so any state change through OnEnter hides this panel.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		SetActive(bActive);
	}

	/// <summary>
	/// One settings row made of a root object, a toggle, an optional slider and a thumb button.
	/// Each method skips a part that is not assigned, so the same type serves switch-only rows and
	/// volume rows.
	/// </summary>
	[System.Serializable]
	public class ConfigItem
	{
		public GameObject gameObject;
		public UIToggleEx toggle_Object;
		public UISlider slider_Object;
		public UIButton button_Thumbs;

		public void Apply(bool bToggleValue, float sliderValue)
		{
			RefreshToggle(bToggleValue);
			RefreshSlide(sliderValue);
		}

		/// <summary>
		/// The toggle text picks one of two string ids by value. The thumb button is enabled only
		/// while the row is on, so a volume row at 0 disables it.
		/// </summary>
		public void RefreshToggle(bool value)
		{
			if ( toggle_Object != null )
			{
				// Shown without the toggle's handler, which would store 0.5 over a dragged volume.
				toggle_Object.Set(value, false);
				toggle_Object.textLabel.text = Utility.GetString( (value == true ? 910061 : 910062) );
			}
			if ( button_Thumbs != null )
			{
				button_Thumbs.isEnabled = value;
			}
		}

		/// <summary>
		/// Moves the slider only; nothing is written to GameSetting.
		/// </summary>
		public void RefreshSlide(float value)
		{
            if(slider_Object != null)
			{
				slider_Object.value = value;
			}
		}

		/// <summary>
		/// Shows or hides the whole row; if the root is unassigned, nothing changes.
		/// </summary>
		public void SetActive(bool bActive)
		{
			if ( gameObject != null )
			{
				UIUtil.SetActive(gameObject, bActive);
			}
		}
	}
}
