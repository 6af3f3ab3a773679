/*
 * Drives the environment options panel. Init copies the stored GameSetting values onto the
 * controls: graphics quality, frame rate, shadow, vibration, pitch and batting trails, and four
 * volumes. The public On* handlers write user changes back through GameSetting.UpdateSetting.
 * SetString fills the static labels from string IDs and gives each switch its ON/OFF caption
 * (991023/991024) from the current setting, then RefreshVolume recaptions the volume toggles and
 * calls AppSound.ApplySound. SetSound keeps each volume toggle and slider in step, and both paths
 * end in RefreshVolume and a test sound at the slider's level.
 */
using UnityEngine;
using Net;
using Manage;
using LitJson;


/// <summary>
/// 环境用户界面
/// </summary>
public class OptionEnvironmentUI : UIBase
{   
    /// <summary>
    /// Static captions filled by SetString, which reads indices 0 to 14, so the array needs at
    /// least 15 entries.
    /// </summary>
    [SerializeField]
    UILabel[] label;

    /// <summary>
    /// Hint text for the selected quality, built in OnGraphicQuality from format 991033 and an
    /// entry from 991035 onward.
    /// </summary>
    [SerializeField]
    UILabel label_cpu;

    /// <summary>
    /// Hint text built like label_cpu, from format 991034 and an entry from 991038 onward.
    /// </summary>
    [SerializeField]
    UILabel label_ram;

    /// <summary>
    /// One toggle per quality level, indexed by (int)GameSetting.gQuality; SetString captions only
    /// the first three.
    /// </summary>
    [SerializeField]
    UIToggleEx[] Toggle_Graphic;

    /// <summary>
    /// Positions 0, 1 and 2 stand for 60, 50 and 30 fps; Init and OnFrame both use this mapping.
    /// </summary>
    [SerializeField]
    UIToggleEx[] Toggle_Frame;

    [SerializeField]
    UIToggleEx Toggle_shadow;

    [SerializeField]
    UIToggleEx Toggle_vibrate;

    [SerializeField]
    UIToggleEx Toggle_TrailPitcher;

    [SerializeField]
    UIToggleEx Toggle_TrailBatter;

    /// <summary>
    /// Volume toggles indexed by (int)GameSetting.VOLUME, in the order BGM, effect, commentary,
    /// cheer song, as Init assumes with its fixed indices 0 to 3.
    /// </summary>
    [SerializeField]
    UIToggleEx[] Toggle_volume;

    /// <summary>
    /// Sliders in the same order as Toggle_volume; SetSound and PlayTestSound index both arrays
    /// with the same value.
    /// </summary>
    [SerializeField]
    UISlider[] Slider_volume;


    /// <summary>
    /// Captions are set first, then the controls get their stored values, and the drag handlers are
    /// attached last.
    /// </summary>
    public override void Init()
    {
        SetString();
        Toggle_Graphic[(int)GameSetting.gQuality].value = true;
        // The toggle's start shows its state without its onChange: the CPU/RAM hints of the stored quality.
        OnGraphicQuality();
        // Only 60, 50 and 30 select a toggle; a stored rate such as 45 matches no branch and
        // leaves the frame toggles as they were.
        if (GameSetting.framerate == 60)
        {
            Toggle_Frame[0].value = true;
        }
        else if (GameSetting.framerate == 50)
        {
            Toggle_Frame[1].value = true;
        }
        else if (GameSetting.framerate == 30)
        {
            Toggle_Frame[2].value = true;
        }

        Toggle_shadow.value = GameSetting.IsRealTimeShadowDrawing;
        Toggle_vibrate.value = GameSetting.IsVibrate;
        Toggle_TrailPitcher.value = GameSetting.IsPlayOptionPitchTrail;
        Toggle_TrailBatter.value = GameSetting.IsPlayOptionBattingTrail;

        // A volume of exactly 0 shows the toggle off; any other level, for example 0.2, shows it
        // on.
        Toggle_volume[0].value = GameSetting.fVolume_BGM == 0f ? false : true;
        Toggle_volume[1].value = GameSetting.fVolume_EFFECT == 0f ? false : true;
        Toggle_volume[2].value = GameSetting.fVolume_COMMENTARY == 0f ? false : true;
        Toggle_volume[3].value = GameSetting.fVolume_CHEERSONG == 0f ? false : true;
        Slider_volume[0].value = GameSetting.fVolume_BGM;
        Slider_volume[1].value = GameSetting.fVolume_EFFECT;
        Slider_volume[2].value = GameSetting.fVolume_COMMENTARY;
        Slider_volume[3].value = GameSetting.fVolume_CHEERSONG;

        // Slider values are stored only when a drag finishes, through SetSound with bSlider true.
        Slider_volume[0].onDragFinished += OnSliderBGM;
        Slider_volume[1].onDragFinished += OnSliderEffect;
        Slider_volume[2].onDragFinished += OnSliderCommentary;
        Slider_volume[3].onDragFinished += OnSliderCheersong;
    }

    /// <summary>
    /// Resolves every caption from its string ID. The ON/OFF captions follow the stored GameSetting
    /// value, not the toggle's own state.
    /// </summary>
    void SetString()
    {
        UIUtil.SetLabel(label[0], 991032); //环境
        UIUtil.SetLabel(label[1], 991044); //图像质量
        UIUtil.SetLabel(label[2], 991045); //帧数
        UIUtil.SetLabel(label[3], 991049); //实时阴影绘制
        UIUtil.SetLabel(label[4], 991050); //实时震动
        UIUtil.SetLabel(label[5], 991051); //投手轮迹绘制
        UIUtil.SetLabel(label[6], 991052); //打者轨迹绘制
        UIUtil.SetLabel(label[7], 991053); //声音
        UIUtil.SetLabel(label[8], 991054); //背景音乐（BGM）
        UIUtil.SetLabel(label[9], 991055); //効果音（SE）Sound Effect
        UIUtil.SetLabel(label[10], 991056); //解说
        UIUtil.SetLabel(label[11], 910384); //声援歌曲
        UIUtil.SetLabel(label[12], 910385); //音量预览, Play2介面播放目前音量背景音乐
        UIUtil.SetLabel(label[13], 910386); //音量预览, Play2介面播放目前音量声援歌曲
        UIUtil.SetLabel(label[14], 910387); //音量预览, Play2介面播放目前音量解说

        // Captions come from consecutive IDs: toggle i gets 991041 + i for quality and 991046 + i
        // for frame rate, e.g. the third frame toggle gets 991048.
        for (int i = 0; i < 3; i++)
        {
            UIUtil.SetLabel(Toggle_Graphic[i].textLabel, 991041 + i);
            UIUtil.SetLabel(Toggle_Frame[i].textLabel, 991046 + i);
        }

        if (GameSetting.IsRealTimeShadowDrawing)
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991023); ///<ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991024); ///<OFF
        }

        if (GameSetting.IsVibrate)
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991024); //OFF
        }

        if (GameSetting.IsVibrate)
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991024); //OFF
        }

        if (GameSetting.IsPlayOptionPitchTrail)
        {
            UIUtil.SetLabel(Toggle_TrailPitcher.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_TrailPitcher.textLabel, 991024); //OFF
        }

        if (GameSetting.IsPlayOptionBattingTrail)
        {
            UIUtil.SetLabel(Toggle_TrailBatter.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_TrailBatter.textLabel, 991024); //OFF
        }

        // Volume captions are set in RefreshVolume, so Refresh also reapplies sound through it.
        RefreshVolume();
    }

    /// <summary>
    /// A channel reads ON only for a volume above 0. AppSound.ApplySound runs after the captions,
    /// once the callers have already updated GameSetting.
    /// </summary>
    void RefreshVolume()
    {
        if (GameSetting.fVolume_BGM > 0)
        {
            UIUtil.SetLabel(Toggle_volume[0].textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[0].textLabel, 991024); //OFF
        }

        if (GameSetting.fVolume_EFFECT > 0)
        {
            UIUtil.SetLabel(Toggle_volume[1].textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[1].textLabel, 991024); //OFF
        }

        if (GameSetting.fVolume_COMMENTARY > 0)
        {
            UIUtil.SetLabel(Toggle_volume[2].textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[2].textLabel, 991024); //OFF
        }

        if (GameSetting.fVolume_CHEERSONG > 0)
        {
            UIUtil.SetLabel(Toggle_volume[3].textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_volume[3].textLabel, 991024); //OFF
        }

        AppSound.ApplySound();
    }

    /// <summary>
    /// Refresh
    /// </summary>
    public void Refresh()
    {
        SetString();
    }
    
    /// <summary>
    /// 以下为事件处理
    /// </summary>

    public void OnGraphicQuality()
    {
        // Stores the index of each checked toggle in turn, so if more than one were checked the
        // highest index would be stored last. For example, a checked second toggle stores quality
        // 1.
        for (int i = 0; i < Toggle_Graphic.Length; i++)
        {
            if (Toggle_Graphic[i].value)
            {
                GameSetting.UpdateSetting(SettingType.GrapicQuility, i);
            }
        }

        // The hints use the stored quality, not the loop index. Quality 2 inserts string 991037
        // into the CPU format and 991040 into the RAM format.
        UIUtil.SetLabel(label_cpu, Utility.GetStringFormat(991033, Utility.GetString(991035 + (int)GameSetting.gQuality)));
        UIUtil.SetLabel(label_ram, Utility.GetStringFormat(991034, Utility.GetString(991038 + (int)GameSetting.gQuality)));
    }

    /// <summary>
    /// Converts the checked toggle's position into a rate: 0 gives 60, 1 gives 50, 2 gives 30. A
    /// checked toggle beyond the third stores nothing.
    /// </summary>
    public void OnFrame()
    {
        for (int i = 0; i < Toggle_Frame.Length; i++)
        {
            if (Toggle_Frame[i].value)
            {
                if (i == 0)
                {
                    GameSetting.UpdateSetting(SettingType.FrameRate, 60);
                }
                else if (i == 1)
                {
                    GameSetting.UpdateSetting(SettingType.FrameRate, 50);
                }
                else if (i == 2)
                {
                    GameSetting.UpdateSetting(SettingType.FrameRate, 30);
                }                
            }
        }
    }

    /// <summary>
    /// Stores first, then captions from the setting as read back, so the label shows what
    /// GameSetting kept.
    /// </summary>
    public void OnShadow()
    {
        GameSetting.UpdateSetting(SettingType.RealTimeShadowDrawing, Toggle_shadow.value);

        if (GameSetting.IsRealTimeShadowDrawing)
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_shadow.textLabel, 991024); //OFF
        }
    }

    /// <summary>
    /// Same store-then-caption order as OnShadow, applied to the pitch trail.
    /// </summary>
    public void OnTrailPitcher()
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionPitchTrail, Toggle_TrailPitcher.value);

        if (GameSetting.IsPlayOptionPitchTrail)
        {
            UIUtil.SetLabel(Toggle_TrailPitcher.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_TrailPitcher.textLabel, 991024); //OFF
        }
    }

    /// <summary>
    /// Same store-then-caption order as OnShadow, applied to the batting trail.
    /// </summary>
    public void OnTrailBatter()
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionBattingTrail, Toggle_TrailBatter.value);

        if (GameSetting.IsPlayOptionBattingTrail)
        {
            UIUtil.SetLabel(Toggle_TrailBatter.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_TrailBatter.textLabel, 991024); //OFF
        }
    }

    /// <summary>
    /// After the caption update it calls GameSetting.PlayVibrate, whether the toggle was turned on
    /// or off.
    /// </summary>
    public void OnVibrate()
    {
        GameSetting.UpdateSetting(SettingType.Vivrate, Toggle_vibrate.value);

        if (GameSetting.IsVibrate)
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991023); //ON
        }
        else
        {
            UIUtil.SetLabel(Toggle_vibrate.textLabel, 991024); //OFF
        }

        GameSetting.PlayVibrate();
    }
    
    /// <summary>
    /// The toggle handlers pass bSlider false, so SetSound stores the toggle's on/off state as a
    /// fixed level.
    /// </summary>
    public void OnBGM()
    {
        SetSound(GameSetting.VOLUME.BGM, false);
    }

    public void OnEffect()
    {
        SetSound(GameSetting.VOLUME.EFFECT, false);
    }

    public void OnCommentary()
    {
        SetSound(GameSetting.VOLUME.COMMENTARY, false);
    }

    public void OnCheersong()
    {
        SetSound(GameSetting.VOLUME.CHEERSONG, false);
    }

    /// <summary>
    /// The slider handlers are attached to onDragFinished in Init and pass bSlider true, so
    /// SetSound stores the slider's own value.
    /// </summary>
    public void OnSliderBGM()
    {
        SetSound(GameSetting.VOLUME.BGM, true);
    }

    public void OnSliderEffect()
    {
        SetSound(GameSetting.VOLUME.EFFECT, true);
    }

    public void OnSliderCommentary()
    {
        SetSound(GameSetting.VOLUME.COMMENTARY, true);
    }

    public void OnSliderCheersong()
    {
        SetSound(GameSetting.VOLUME.CHEERSONG, true);
    }

    /// <summary>
    /// From a toggle, on stores 0.5 and off stores 0, and the slider moves to the stored value. For
    /// example, switching BGM on after dragging it to 0.8 resets it to 0.5. From a slider, its
    /// value is stored as is.
    /// </summary>
    void SetSound(GameSetting.VOLUME type, bool bSlider)
    {
        switch (type)
        {
            case GameSetting.VOLUME.BGM:
                {
                    if (bSlider== false)
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_BGM, Toggle_volume[(int)type].value == true ? 0.5f : 0f);
                        Slider_volume[(int)type].value = GameSetting.fVolume_BGM;
                    }
                    else
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_BGM, Slider_volume[(int)type].value);
                    }
                }
                break;
            case GameSetting.VOLUME.EFFECT:
                {
                    if (bSlider == false)
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_EFFECT, Toggle_volume[(int)type].value == true ? 0.5f : 0f);
                        Slider_volume[(int)type].value = GameSetting.fVolume_EFFECT;
                    }
                    else
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_EFFECT, Slider_volume[(int)type].value);
                    }
                }
                break;
            case GameSetting.VOLUME.COMMENTARY:
                {
                    if (bSlider == false)
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, Toggle_volume[(int)type].value == true ? 0.5f : 0f);
                        Slider_volume[(int)type].value = GameSetting.fVolume_COMMENTARY;
                    }
                    else
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, Slider_volume[(int)type].value);
                    }
                }
                break;
            case GameSetting.VOLUME.CHEERSONG:
                {
                    if (bSlider == false)
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, Toggle_volume[(int)type].value == true ? 0.5f : 0f);
                        Slider_volume[(int)type].value = GameSetting.fVolume_CHEERSONG;
                    }
                    else
                    {
                        GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, Slider_volume[(int)type].value);
                    }
                }
                break;
        }

        if (bSlider == true)
        {
            // Only the slider path needs this; dragging to exactly 0 unchecks the toggle, any
            // other value checks it (without its handler, which would store 0.5 over the drag).
            Toggle_volume[(int)type].Set(Slider_volume[(int)type].value == 0f ? false : true, false);
        }

        // Runs for both paths so captions and applied sound match the new levels. The test sound
        // then plays at the slider level, which on the toggle path is already 0.5 or 0.
        RefreshVolume();
        PlayTestSound(type);
    }

    /// <summary>
    /// Plays the OK sound at the channel's slider value.
    /// </summary>
    void PlayTestSound(GameSetting.VOLUME type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok, Slider_volume[(int)type].value);
    }
   
    /// <summary>
    /// Plays the OK sound without a level, unlike PlayTestSound, which passes the slider value.
    /// </summary>
    public void OnPlayClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
