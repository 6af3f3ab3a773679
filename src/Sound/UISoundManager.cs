using System;
using UnityEngine;

/// <summary>
/// UI effect sounds of the Effect sound group, one AudioSource each under the app's sound root,
/// loaded from Resources under "Sound/" as the in-game effect sounds are.
/// </summary>
public class UISoundManager : TSoundManager<UIEffectSound>
{
	public new bool Initialize(GameObject root)
	{
		if (!base.Initialize(root))
			return false;

		foreach (UIEffectSound type in Enum.GetValues(typeof(UIEffectSound)))
		{
			SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
			if (null == data)
				continue;

			AudioClip clip = Resources.Load<AudioClip>("Sound/" + data.filepath);
			if (null != clip)
				Add(type, clip, data.adjustVolume / 100f, data.loop);
		}
		return true;
	}
}
