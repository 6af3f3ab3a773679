using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI effect sounds of the Effect sound group, each on its own AudioSource of the app root, made
/// on first play.
/// </summary>
public class UISoundManager
{
	GameObject goRoot;
	Dictionary<UIEffectSound, AudioSource> sources = new Dictionary<UIEffectSound, AudioSource>();
	float volume = 1f;

	public bool Initialize(GameObject root)
	{
		goRoot = root;
		return null != goRoot;
	}

	public void Destroy()
	{
		foreach (var pair in sources)
		{
			if (null != pair.Value)
				Object.Destroy(pair.Value);
		}
		sources.Clear();
		goRoot = null;
	}

	public void Play(UIEffectSound type, bool forcePlay, float fadeTime, float delayTime)
	{
		Play(type, 1f, forcePlay, fadeTime, delayTime);
	}

	/// <summary>
	/// A sound still playing restarts only when forced.
	/// </summary>
	public void Play(UIEffectSound type, float scale, bool forcePlay, float fadeTime, float delayTime)
	{
		AudioSource source = GetSource(type);
		if (null == source || (!forcePlay && source.isPlaying))
			return;

		SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
		source.volume = volume * scale * ((null != data) ? data.adjustVolume / 100f : 1f);
		if (0f < delayTime)
			source.PlayDelayed(delayTime);
		else
			source.Play();
	}

	public void Stop(UIEffectSound type, float fadeTime)
	{
		AudioSource source;
		if (sources.TryGetValue(type, out source) && null != source)
			source.Stop();
	}

	public void SetVolume(float value)
	{
		volume = value;
	}

	AudioSource GetSource(UIEffectSound type)
	{
		AudioSource source;
		if (sources.TryGetValue(type, out source))
			return source;

		if (null == goRoot)
			return null;

		SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
		AudioClip clip = (null != data) ? AssetLoader.LoadAsset<AudioClip>("Sound/" + data.filepath) : null;
		if (null == clip)
			return null;

		source = goRoot.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = clip;
		source.loop = data.loop;
		sources.Add(type, source);
		return source;
	}
}
