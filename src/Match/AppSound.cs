/*
 * Central access point for music and UI sound, with a singleton holding a local sound list, a BGM
 * manager and a UI sound manager. Initialize sets both managers up under a root object, registers
 * GameSoundBGM so Match code plays BGM through this class, and applies the volumes. Destroy undoes
 * these steps. Sound lookups prefer SoundListTBL and fall back to the local list. Volumes multiply
 * a group table value by the user setting taken as a percentage.
 */
using UnityEngine;

public class AppSound : Singleton<AppSound>
{
    SoundList lstSound = new SoundList("AppSoundTBL", false);
    UIBGMManager uiBGMMgr = new UIBGMManager();
    UISoundManager uiSoundMgr = new UISoundManager();

    //----------------------------------------------------------------------------------------------
    // static method
    static public bool Initialize(GameObject goRoot)
    {
        Singleton<AppSound>.Inst.uiBGMMgr.Initialize(goRoot);
        Singleton<AppSound>.Inst.uiSoundMgr.Initialize(goRoot);

        // Set BGM sound
        Match.GameSound.RegisterBGMSound(new Match.GameSoundBGM());

        // Set volume setting
        ApplySound();

        return true;
    }

    static public void Destroy()
    {
        // Unregisters the Match BGM adapter first, then tears the managers down in reverse order
        // of setup.
        Match.GameSound.RemoveBGMSound();

        Singleton<AppSound>.Inst.uiSoundMgr.Destroy();
        Singleton<AppSound>.Inst.uiBGMMgr.Destroy();
        Singleton<AppSound>.Inst.lstSound.Clear();
    }

    static public SoundData GetSound(SoundGroupType groupType, int playType)
    {
        // The local AppSoundTBL list is consulted only when SoundListTBL returns null for this
        // group and play type.
        SoundData soundData = SoundListTBL.GetSound(groupType, playType);
        if (soundData == null)
        {
            soundData = Singleton<AppSound>.Inst.lstSound.GetSound(groupType, playType);
        }

        return soundData;
    }

    // BGM
    static public void PlayRandomBGM()
    {
        bool isPlaying = false;
        // Checks BGMSoundType values 1 and 2. If either is playing, the current music is kept.
        // Otherwise BGM is stopped and a random track is started.
        for (int i = 1; i < 3; i++)
        {
            if (Singleton<AppSound>.Inst.uiBGMMgr.IsPlaying((BGMSoundType)i))
            {
                isPlaying = true;
                break;
            }
        }

        if (isPlaying == false)
        {
            Singleton<AppSound>.Inst.uiBGMMgr.StopBGM();
            Singleton<AppSound>.Inst.uiBGMMgr.PlayRandom();
        }
    }

    static public void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
    {
        Singleton<AppSound>.Inst.uiBGMMgr.Play(eType, forcePlay, fadeTime, delayTime);
    }

    static public void StopBGMSound()
    {
        Singleton<AppSound>.Inst.uiBGMMgr.StopBGM();
    }

    static public void StopBGMSound(BGMSoundType eType, float fadeTime = 0.0f)
    {
        Singleton<AppSound>.Inst.uiBGMMgr.Stop(eType, fadeTime);
    }

    static public void ApplyBGMVolume(float value)
    {
        Singleton<AppSound>.Inst.uiBGMMgr.SetVolume(value);
    }

    static public void ApplyBGMVolume()
    {
        // Multiplies the group value by the setting as a percent. A group value of 1.0 with a
        // setting of 80 gives 1.0 × 80 × 0.01 = 0.8.
        ApplyBGMVolume(SoundGroupTBL.GetData(SoundGroupType.BGM) * GameSetting.fVolume_BGM * 0.01f);
    }

    // UI sound
    static public void PlayUISound(UIEffectSound type, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
    {
        Singleton<AppSound>.Inst.uiSoundMgr.Play(type, forcePlay, fadeTime, delayTime);
    }

    static public void PlayUISound(UIEffectSound type, float volume, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
    {
        Singleton<AppSound>.Inst.uiSoundMgr.Play(type, volume, forcePlay, fadeTime, delayTime);
    }

    static public void StopUISound(UIEffectSound type, float fadeTime = 0.0f)
    {
        Singleton<AppSound>.Inst.uiSoundMgr.Stop(type, fadeTime);
    }

    static public void ApplyUIVolume(float value)
    {
        Singleton<AppSound>.Inst.uiSoundMgr.SetVolume(value);
    }

    static public void ApplyUIVolume()
    {
        ApplyUIVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);
    }

    static public void ApplySound()
    {
        // Uses the same formulas as the two parameterless Apply methods, applied to both managers
        // in one call.
        ApplyBGMVolume(SoundGroupTBL.GetData(SoundGroupType.BGM) * GameSetting.fVolume_BGM * 0.01f);
        ApplyUIVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);
    }
}



namespace Match
{
    // match bgm sound
    public class GameSoundBGM : ISoundBGM
    {
        /// <summary>
        /// This adapter is registered in AppSound.Initialize. Each call forwards to the matching
        /// AppSound method with the same arguments.
        /// </summary>
        public void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
        {
            AppSound.PlayBGMSound(eType, forcePlay, fadeTime, delayTime);
        }

        public void StopBGMSound(BGMSoundType eType, float fadeTime = 0.0f)
        {
            AppSound.StopBGMSound(eType, fadeTime);
        }

        public void StopBGMSound()
        {
            AppSound.StopBGMSound();
        }
    }
}
