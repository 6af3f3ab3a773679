using UnityEngine;

/// <summary>
/// Plays one background track at a time on an AudioSource of the app root, looked up in the BGM
/// sound group.
/// </summary>
public class UIBGMManager
{
	AudioSource source;
	BGMSoundType current;
	float volume = 1f;

	public bool Initialize(GameObject goRoot)
	{
		if (null == goRoot)
			return false;
		source = goRoot.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.volume = volume;
		return true;
	}

	public void Destroy()
	{
		StopBGM();
		if (null != source)
			Object.Destroy(source);
		source = null;
	}

	public bool IsPlaying(BGMSoundType type)
	{
		return null != source && source.isPlaying && current == type;
	}

	/// <summary>
	/// Lobby track 1 or 2 at random.
	/// </summary>
	public void PlayRandom()
	{
		Play((BGMSoundType)Random.Range(1, 3), true, 0f, 0f);
	}

	/// <summary>
	/// A track already playing restarts only when forced.
	/// </summary>
	public void Play(BGMSoundType type, bool forcePlay, float fadeTime, float delayTime)
	{
		if (null == source || (!forcePlay && IsPlaying(type)))
			return;

		SoundData data = AppSound.GetSound(SoundGroupType.BGM, (int)type);
		AudioClip clip = (null != data) ? AssetLoader.LoadAsset<AudioClip>("Sound/" + data.filepath) : null;
		if (null == clip)
			return;

		source.Stop();
		current = type;
		source.clip = clip;
		source.loop = data.loop;
		source.volume = volume * data.adjustVolume / 100f;
		if (0f < delayTime)
			source.PlayDelayed(delayTime);
		else
			source.Play();
	}

	public void Stop(BGMSoundType type, float fadeTime)
	{
		if (IsPlaying(type))
			source.Stop();
	}

	public void StopBGM()
	{
		if (null != source)
			source.Stop();
	}

	public void SetVolume(float value)
	{
		volume = value;
		if (null != source)
			source.volume = value;
	}
}
