/*
 * A per-frame volume fader and a keyed sound registry work together here. SoundFading moves each
 * registered AudioSource's volume linearly toward a target every frame and drops an entry once the
 * target is reached. TSoundManager maps each key to a child GameObject of a root that carries an
 * AudioSource and a base volume; a sound plays at that base volume times the manager-wide volume.
 * Initialize must run first, because it creates the dictionary that isValid checks and it finds or
 * adds the SoundFading on the root. Timed fade-ins, stops and StopAll hand their volume changes to
 * that fader instead of setting the volume directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundFading : MonoBehaviour {
	protected class FadeInfo {
		public FadeInfo(AudioSource aud, float val, float slp) { audio = aud; value = val; slope = slp; }
		public AudioSource audio { set; get; }
		public float value { set; get; }
		public float slope { set; get; }

		/// <summary>
		/// One frame's step is next = volume + slope * deltaTime. For example, 0.5 with slope -0.3
		/// and deltaTime 0.1 gives 0.47. A step that passes the target is clamped to it and reports
		/// true, so the caller drops the entry. Slope is never zero through the public methods,
		/// because IsValid rejects speeds of zero or less.
		/// </summary>
		public bool Update(float deltaTime) {
			bool isClear = false;
			float next = audio.volume + slope * deltaTime;
			if (0f > slope) {
				if (next < value) {
					// The source is stopped only when the overshoot goes below zero. For example,
					// a target of 0, a volume of 0.02, slope -0.3 and deltaTime 0.1 give -0.01, so
					// the source stops and its volume is set to 0.
					if (next < 0f) {
						audio.Stop();
					}
					isClear = true;
					next = value;
				}
			} else if (0f < slope) {
				if (value < next) {
					isClear = true;
					next = value;
				}
			}
			audio.volume = next;
			return isClear;
		}
	}
	protected List<FadeInfo> fadeInfos = new List<FadeInfo>();
	protected List<FadeInfo> clearInfos = new List<FadeInfo>();
    
    /// <summary>
    /// Returns false when there is nothing to fade: a null source, a source that is not playing, or
    /// a source already at the target. A speed of zero or less applies the volume at once and still
    /// returns false, so no entry is added.
    /// </summary>
    public bool IsValid(AudioSource audio, float volume, float speed) {
        if (null == audio) { return false; }
        if (!audio.isPlaying) { return false; }
        if (volume == audio.volume) { return false; }
        if (0f >= speed) { audio.volume = volume; return false; }
        return true;
    }

    public bool IsExists(AudioSource audio) {
        foreach (FadeInfo info in fadeInfos) {
            if (info.audio == audio) {
                return true;
            }
        }
        return false;
    }

    public bool Fading(AudioSource audio, float volume, float speed = 0.3f) {
        if (!IsValid(audio, volume, speed)) { return false; }
        Remove(audio);
        // The sign of the slope comes from the direction. For example, a target of 0.2 from a
        // current 0.8 gives -speed.
        fadeInfos.Add(new FadeInfo(audio, volume, (volume < audio.volume) ? -speed : speed));
        return true;
    }

	public bool FadeIn(AudioSource audio, float volume = 1f, float speed = 0.3f) {
		if (!IsValid(audio, volume, speed)) { return false; }
		// A fade-in never lowers the volume, so a target below the current volume is refused.
		if (volume < audio.volume) { return false; }
        Remove(audio);
        fadeInfos.Add( new FadeInfo(audio, volume, speed) );
		return true;
	}

	public bool FadeOut(AudioSource audio, float volume = 0f, float speed = 0.3f) {
		if (!IsValid(audio, volume, speed)) { return false; }
		if (audio.volume < volume) { return false; }
        Remove(audio);
        fadeInfos.Add( new FadeInfo(audio, volume, -speed) );
		return true;
	}

	/// <summary>
	/// Leaving the loop right after Remove avoids enumerating a modified list. Only the first match
	/// is removed, but the fade methods call Remove before adding, so each source has at most one
	/// entry.
	/// </summary>
	public bool Remove(AudioSource audio) {
		if (0 == fadeInfos.Count) { return false; }
		foreach (FadeInfo info in fadeInfos) {
			if (info.audio == audio) {
				fadeInfos.Remove(info);
				return true;
			}
		}
		return false;
	}

	public void Clear() {
		fadeInfos.Clear();
        clearInfos.Clear();
	}

	void Update() {
		if( 0 == fadeInfos.Count )
			return;

		// Finished entries are collected into clearInfos and removed after the loop, because
		// removing from fadeInfos inside its own foreach would throw.
		foreach (FadeInfo info in fadeInfos) {
			if (info.Update(Time.deltaTime)) {
				clearInfos.Add(info);
			}
		}

		if (0 < clearInfos.Count) {
			foreach (FadeInfo info in clearInfos) {
                fadeInfos.Remove(info);
			}
			clearInfos.Clear ();
        }
    }
}

public class TSoundManager<ESound>
    where ESound : struct, System.IComparable, System.IConvertible, System.IFormattable
{
    protected class SoundInfo {
        /// <summary>
        /// The stored volume is the sound's base level. The level actually played is this value
        /// times the manager-wide volume.
        /// </summary>
        public SoundInfo(GameObject snd, float volume) { sound = snd; audio = snd.GetComponent<AudioSource>(); this.volume = volume; }
        public GameObject sound { private set; get; }
        public AudioSource audio { private set; get; }
        public float volume { private set; get; }
    }
    protected Dictionary<ESound, SoundInfo> sounds { private set; get; }
    protected SoundFading fading { private set; get; }

    public GameObject goRoot
    {
        get;
        private set;
    }

    public float volume
    {
        get;
        private set;
    }

    public bool active
    {
        get;
        private set;
    }

    /// <summary>
    /// Most methods return early unless sounds exists; the playback ones also need active.
    /// </summary>
    public bool isValid { get { return (null != sounds) ? true : false; } }
    public bool isActive { get { return (active && isValid) ? true : false; } }

    public bool Initialize(GameObject root, IEqualityComparer<ESound> comparer = null) {
        // A null comparer gives the dictionary its default equality for ESound.
        sounds = new Dictionary<ESound, SoundInfo>(comparer);

        goRoot = root;
        if (null == goRoot) {
            // Without a supplied root, a new GameObject becomes the parent of every sound object.
            goRoot = new GameObject("Sound(s)");
        }
        fading = goRoot.GetComponent<SoundFading>();
        if (null == fading) {
            fading = goRoot.AddComponent<SoundFading>();
        }

        volume = 1f;
        active = true;
        return true;
    }
    public void Destroy() {
        goRoot = null;

        if (null != sounds) {
            // StopAll runs while sounds is still set, because isActive needs it. Loaded clip data
            // is then unloaded before the dictionary is dropped.
            StopAll();
            foreach (var sound in sounds) {
                if (sound.Value.audio.clip)
                    sound.Value.audio.clip.UnloadAudioData();
            }
            sounds.Clear();
            sounds = null;
        }
        if (null != fading) {
            fading.Clear();
            fading = null;
        }
    }
    public void Add(ESound eSound, AudioClip clip, float volume, bool IsLoop = false) {
        if(isValid==false) 		    return;

        GameObject goSound = null;
        // A key already present reuses its object and AudioSource, and its entry is replaced.
        if (sounds.ContainsKey(eSound)) {
            goSound = sounds[eSound].sound;
        } else {
            goSound = new GameObject(eSound.ToString());
        }
        if (null != goSound) {
            AudioSource audioSource = goSound.GetComponent<AudioSource>();
            if (null == audioSource) { audioSource = goSound.AddComponent<AudioSource>(); }
            audioSource.playOnAwake = false;
            // A null clip leaves the source's earlier clip and loop setting untouched, while the
            // stored volume is still replaced.
            if (null != clip) {
                audioSource.clip = clip;
                audioSource.loop = IsLoop;
            }
            Attach(goSound, goRoot);
        }
        sounds[eSound] = new SoundInfo(goSound, volume);
    }
    public void Remove(ESound eSound) {
        if(isValid==false) 		    return;

        if (sounds.ContainsKey(eSound)) {
            SoundInfo info = sounds[eSound];
            sounds.Remove(eSound);
            if (null != info) {
                // The fade entry is dropped before the object is destroyed, so the fader no longer
                // steps that source's volume.
                fading.Remove(info.audio);
                info.audio.Stop();
                Object.Destroy(info.sound);
            }
        }
    }

    public void Attach(GameObject sound, GameObject attach) {
        if (null == sound || null == attach) { return; }
        // Local position, rotation and scale are reset so the sound sits at the parent's origin,
        // and it takes the parent's layer.
        sound.transform.parent = attach.transform;
        sound.transform.localPosition = Vector3.zero;
        sound.transform.localRotation = Quaternion.identity;
        sound.transform.localScale = Vector3.one;
        if (sound.layer != attach.layer) {
            sound.layer = attach.layer;
        }
    }
    public void Attach(ESound eSound, GameObject attach) {
        if (isValid == false)           return;

        if (!sounds.ContainsKey(eSound)) return;
        SoundInfo info = sounds[eSound];
        if (null == info) { return; }
        Attach(info.sound, attach);
    }
    public void Detach(ESound eSound, bool attachRoot = true) {
        if (isValid == false)           return;

        if (!sounds.ContainsKey(eSound)) return;
        SoundInfo info = sounds[eSound];
        if (null == info) { return; }
        if (attachRoot) {
            Attach(info.sound, goRoot);
        } else {
            // With attachRoot false, the sound is moved to the top of the scene hierarchy instead
            // of going back under goRoot.
            info.sound.transform.parent = null;
        }
    }
    public void ApplyClip(ESound eSound, AudioClip clip) {
        if (isValid == false)           return;

        if (!sounds.ContainsKey(eSound)) return;
        SoundInfo info = sounds[eSound];
        if (null == info) { return; }
        info.audio.clip = clip;
    }
	public void ApplyLoop(ESound eSound, bool loop) {
		if (isValid == false)           return;

		if (!sounds.ContainsKey(eSound)) return;
		SoundInfo info = sounds[eSound];
		if (null == info) { return; }
		info.audio.loop = loop;
	}
	public bool IsPlaying(ESound eSound) {
		if(isActive == false)		return false;

		if (!sounds.ContainsKey(eSound)) return false;
		SoundInfo info = sounds[eSound];
		if (null == info) { return false; }
		return info.audio.isPlaying;
	}

    public void Play(ESound eSound, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f) {
        if (isActive == false)          return;

        if (!sounds.ContainsKey(eSound)) return;
        SoundInfo info = sounds[eSound];
        if (null == info) { return; }
        // When forcePlay is false, a sound that is already playing is left alone; otherwise Play
        // starts it again.
        if (!forcePlay && info.audio.isPlaying)   return;
        if (null == info.audio.clip)              return;
        // For a fade, the volume starts at 0 and rises to volume * info.volume over fadeTime. For
        // example, a manager volume of 0.8, a sound volume of 0.5 and a fadeTime of 2 give a
        // target of 0.4 at 0.2 per second.
        if (0f < fadeTime) {
            info.audio.volume = 0f;
            if (0f < delayTime) {
                info.audio.PlayDelayed(delayTime);
            } else {
                info.audio.Play();
            }
            StartFadeIn(info.audio, volume * info.volume, fadeTime, delayTime);
        } else {
            info.audio.volume = volume * info.volume;
            if (0f < delayTime) {
                info.audio.PlayDelayed(delayTime);
            } else {
                info.audio.Play();
            }
        }
    }
    /// <summary>
    /// In this overload the volume parameter hides the manager-wide property, so the passed value
    /// takes its place in the product with the sound's base volume.
    /// </summary>
    public void Play(ESound eSound, float volume, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f) {
        if (isActive == false)          return;

        if (!sounds.ContainsKey(eSound)) return;
        SoundInfo info = sounds[eSound];
        if (null == info) { return; }
        if (!forcePlay && info.audio.isPlaying) return;
        if (null == info.audio.clip)            return;
        if (0f < fadeTime) {
            info.audio.volume = 0f;
            if (0f < delayTime) {
                info.audio.PlayDelayed(delayTime);
            } else {
                info.audio.Play();
            }
            StartFadeIn(info.audio, volume * info.volume, fadeTime, delayTime);
        } else {
            info.audio.volume = volume * info.volume;
            if (0f < delayTime) {
                info.audio.PlayDelayed(delayTime);
            } else {
                info.audio.Play();
            }
        }
    }

    /// <summary>
    /// Fades the sound in from zero to target over fadeTime seconds; a delayed sound starts its
    /// fade when it starts playing.
    /// </summary>
    private void StartFadeIn(AudioSource audio, float target, float fadeTime, float delayTime) {
        if (0f < delayTime) {
            // Any earlier fade on the source is removed here, so it cannot keep changing the
            // volume while the delay runs.
            fading.Remove(audio);
            fading.StartCoroutine(FadeInAfterDelay(fading, audio, target, target / fadeTime, delayTime));
        } else {
            fading.FadeIn(audio, target, target / fadeTime);
        }
    }

    /// <summary>
    /// The coroutine runs on the SoundFading component. The null check covers a fader destroyed
    /// during the wait, and FadeIn still goes through IsValid, which requires the source to be
    /// playing by then.
    /// </summary>
    private static IEnumerator FadeInAfterDelay(SoundFading fader, AudioSource audio, float target, float speed, float delay) {
        yield return new WaitForSeconds(delay);
        if (null != fader) { fader.FadeIn(audio, target, speed); }
    }

    public void Stop(ESound eSound, float fadeTime = 0f) {
        if (isActive == false)          return;

        if (!sounds.ContainsKey(eSound)) return;
        SoundInfo info = sounds[eSound];
        if (null == info) { return; }
        if (0f < fadeTime) {
            // The speed is the current volume divided by fadeTime, so the fade lasts fadeTime
            // seconds.
            fading.FadeOut(info.audio, 0f, info.audio.volume / fadeTime);
        } else {
            info.audio.Stop();
        }
    }
    public void StopAll(float fadeTime = 0f) {
        if (isActive == false)          return;

        foreach (var sound in sounds) {
            // With a positive fadeTime the sound fades to zero over fadeTime seconds; otherwise, or
            // when the fade is rejected, it stops at once.
            if (!(0f < fadeTime && fading.FadeOut(sound.Value.audio, 0f, sound.Value.audio.volume / fadeTime))) {
                sound.Value.audio.Stop();
            }
        }
    }

    public void Pause() {
        if (isActive == false)          return;

        foreach (var sound in sounds) {
            if (null == sound.Value) { continue; }
            sound.Value.audio.Pause();
        }
    }
    public void Pause(ESound eSound) {
        if (isActive == false)          return;

        if (!sounds.ContainsKey(eSound)) return;

		// Every sound but the named one is paused; the named one goes on playing (GameSound.Pause
		// keeps its time call sounding this way).
		foreach (var sound in sounds) {
			if (eSound.Equals(sound.Key))
				continue;

			if (null != sound.Value) {
				sound.Value.audio.Pause ();
			}
        }
    }
    public void UnPause() {
        if (isActive == false)          return;

        foreach (var sound in sounds) {
            if (null == sound.Value) { continue; }
            sound.Value.audio.UnPause();
        }
    }

    public void Break() {
        if (isActive == false)          return;

        // Fades are cleared before the sounds stop, so none of them keeps changing volumes
        // afterwards.
        fading.Clear();
        foreach (var sound in sounds) {
            if (null == sound.Value) { continue; }
            sound.Value.audio.Stop();
        }
    }

    public void SetVolume(float value) {
        // Only sounds that are playing take the new product now; the others pick it up the next
        // time Play sets their volume.
        if (volume == value) { return; }
        volume = value;
        foreach (var sound in sounds) {
            if (null != sound.Value && sound.Value.audio.isPlaying) {
                sound.Value.audio.volume = sound.Value.volume * volume;
            }
        }
    }
    public void SetActive(bool value) {
        // Break runs while the old active flag still holds. When the manager is already inactive,
        // Break returns at once.
        Break();
        active = value;
    }
}
