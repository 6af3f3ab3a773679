/*
 * Plays a match's sound effects, cheers and commentary through three managers built on
 * TSoundManager, each keyed by its own sound enum. A static background-music hook can be
 * registered from anywhere, and every BGM call checks it for null. Initialize must run first: it
 * builds the managers, preloads effect and cheer clips listed in the sound table, and sets each
 * volume to the group's table value times the matching setting times 0.01. Cheer and commentary
 * clips requested by path are cached per manager and played in the enum's Max slot, and Destroy
 * unloads the cached clips. GameSoundUtil picks one of several variants of each call effect at
 * random.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Match
{
    public class GameSound
    { 
        #region CallBack
        protected delegate void dgOnSound();
        #endregion

        #region StaticVariable
        /// <summary>
        /// Shared by every GameSound instance. It is null until RegisterBGMSound runs and again
        /// after RemoveBGMSound, and while it is null the static Play and Stop calls do nothing.
        /// </summary>
        static ISoundBGM objBGMSound = null;
        #endregion

        protected SoundPlayer sndPlayer { get; set; }
        protected SoundCheer sndCheer { get; set; }
        protected SoundCommentary sndCommentary { get; set; }
        /// <summary>
        /// True only between Initialize and Destroy; PlaySound and StopSound return early while it
        /// is false.
        /// </summary>
        protected bool isValid { get { return sndPlayer != null; } }

        public static void RegisterBGMSound(ISoundBGM sBGM)
        {
            objBGMSound = sBGM;
        }

        public static void RemoveBGMSound()
        {
            objBGMSound = null;
        }

        public static void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f)
        {
            if (objBGMSound != null)
                objBGMSound.PlayBGMSound(eType, forcePlay, fadeTime, delayTime);
        }

        public static void StopBGMSound(BGMSoundType eType, float fadeTime = 0f)
        {
            if (objBGMSound != null)
                objBGMSound.StopBGMSound(eType, fadeTime);
        }

        public static void StopBGMSound()
        {
            if (objBGMSound != null)
                objBGMSound.StopBGMSound();
        }

        #region Effect
        /// <summary>
        /// Preloads a clip for each cheer type from Hit_Home up to but not including Max. It also
        /// keeps one extra Max slot, whose clip is swapped in for cheers played by path. Loaded
        /// clips are cached in dicClip by path, so two types or calls naming the same file load it
        /// only once.
        /// </summary>
        public class SoundCheer : TSoundManager<CheerSoundType>
        {
            Dictionary<string, AudioClip> dicClip = null;

            public new bool Initialize(GameObject root)
            {
                // The cache is created before base.Initialize, since AddSound needs it during the
                // loop below and Destroy iterates it later.
                dicClip = new Dictionary<string, AudioClip>();

                if (base.Initialize(root, CheerTypeComparer.comparer))
                {
                    for ( CheerSoundType type = CheerSoundType.Hit_Home; type < CheerSoundType.Max; ++type )
                        AddSound(type);
                    // The Max slot starts with no clip; PlayCheer(string) applies a clip to it
                    // before each play.
                    Add(CheerSoundType.Max, null, 1f, false);
                    return true;
                }

                return true;
            }

            public new void Destroy()
            {
                base.Destroy();

                // After the base manager is torn down, each cached clip has its audio data
                // unloaded and then the cache is emptied.
                foreach(KeyValuePair<string,AudioClip> data in dicClip)
                    data.Value.UnloadAudioData();

                dicClip.Clear();
            }

            void AddSound( CheerSoundType type )
            {
                // A cheer type with no table entry is skipped and not added to the manager.
                SoundData data = AppSound.GetSound( SoundGroupType.Cheer, (int)type );
                if ( data == null )
                    return;

                AudioClip clip = null;

                if ( !dicClip.ContainsKey(data.filepath) )
                {
                    // The table path needs at least three parts split on '/': the first two name a
                    // folder under Sound and the third names the asset. For example, "a/b/c" loads
                    // asset c from Sound/a/b. Further parts are ignored, and shorter paths load
                    // nothing.
                    string[] arrPath = data.filepath.Split( '/' );
                    if ( arrPath.Length >= 3 )
                    {
                        string soundFolder = string.Format("Sound/{0}/{1}",arrPath[0], arrPath[1]);
                        clip = AssetLoader.LoadAsset<AudioClip>(soundFolder, arrPath[2]);
                        if ( null != clip )
                            dicClip.Add( data.filepath, clip );
                    }
                }
                else
                {
                    dicClip.TryGetValue( data.filepath, out clip );
                }

                if ( clip != null )
                    Add( type, clip, data.adjustVolume / 100f, data.loop );
            }

            public void PlayCheer( string filepath )
            {
                AudioClip clip = null;

                // Follows the same three-part path rule and shares the same cache as AddSound, so
                // a file already loaded for a cheer type is reused here.
                if ( !dicClip.ContainsKey(filepath) )
                {
                    string[] arrPath = filepath.Split( '/' );
                    if ( arrPath.Length >= 3 )
                    {
                        string soundFolder = string.Format("Sound/{0}/{1}",arrPath[0], arrPath[1]);
                        clip = AssetLoader.LoadAsset<AudioClip>(soundFolder, arrPath[2]);
                        if ( null != clip )
                            dicClip.Add( filepath, clip );
                    }
                }
                else
                {
                    dicClip.TryGetValue( filepath, out clip );
                }

                if ( null != clip )
                {
                    // Every path shares the single Max slot, so a new path replaces the previous
                    // clip before Play.
                    ApplyClip( CheerSoundType.Max, clip );
                    Play( CheerSoundType.Max, true );
                }
            }

            public void StopCheer(float fadeTime)
            {
                // Stops every preloaded type and then the Max slot, all with the same fade time.
                for ( CheerSoundType type = CheerSoundType.Hit_Home; type < CheerSoundType.Max; ++type )
                    Stop(type, fadeTime);
                Stop(CheerSoundType.Max, fadeTime);
            }

            /// <summary>
            /// Passed to base.Initialize; it hashes each cheer type to its integer value and
            /// compares members with ==.
            /// </summary>
            class CheerTypeComparer : IEqualityComparer<CheerSoundType>
            {
                public static CheerTypeComparer comparer = new CheerTypeComparer();

                int IEqualityComparer<CheerSoundType>.GetHashCode(CheerSoundType obj)
                {
                    return (int)obj;
                }
                bool IEqualityComparer<CheerSoundType>.Equals(CheerSoundType x, CheerSoundType y)
                {
                    return x ==y ;
                }
            }
        }
        #endregion

        #region Commentary
        /// <summary>
        /// Registers only the Max slot. Every commentary line is loaded by name through Resources
        /// and played in that one slot.
        /// </summary>
        public class SoundCommentary : TSoundManager<CommentarySoundType>
        {

            Dictionary<string, AudioClip> dicClip = null;

            //커멘터리는 캐릭터의 인덱스에 따라 Mapping이 되지 않기 때문에,
            //Max 로만 Resource.Load를 통해 불러온다.
            public new bool Initialize(GameObject root)
            {
                dicClip = new Dictionary<string, AudioClip>();

                if (base.Initialize(root, CommentaryTypeComparer.comparer))
                {
                    Add(CommentarySoundType.Max, null, 1f, false);
                }
                return true;
            }

            public new void Destroy()
            {
                base.Destroy();

                foreach (KeyValuePair<string, AudioClip> data in dicClip)
                    data.Value.UnloadAudioData();

                dicClip.Clear();
            }

            public void PlayCommentary(string filepath)
            {
                AudioClip clip = null;

                if (!dicClip.ContainsKey(filepath))
                {
                    // The name is looked up in Resources under Sound/commentary, so "x" loads
                    // Sound/commentary/x. A name that fails to load is not cached and is tried
                    // again on the next call.
                    clip = Resources.Load<AudioClip>( string.Format("Sound/commentary/{0}",filepath) );
                    if ( null != clip )
                        dicClip.Add(filepath, clip);
                }
                else
                {
                    dicClip.TryGetValue(filepath, out clip);
                }

                if (null != clip)
                {
                    ApplyClip(CommentarySoundType.Max, clip);
                    Play(CommentarySoundType.Max, true);
                }
            }

            public void StopCommentary()
            {
                // The Max slot is the only one registered, so this stops whatever line is playing.
                Stop(CommentarySoundType.Max);
            }

            class CommentaryTypeComparer : IEqualityComparer<CommentarySoundType>
            {
                public static CommentaryTypeComparer comparer = new CommentaryTypeComparer();

                int IEqualityComparer<CommentarySoundType>.GetHashCode(CommentarySoundType obj)
                {
                    return (int)obj;
                }
                bool IEqualityComparer<CommentarySoundType>.Equals(CommentarySoundType x, CommentarySoundType y)
                {
                    return x == y;
                }
            }
        }
        #endregion

        /// <summary>
        /// Each manager is built with a null root. Its volume is the group table value times the
        /// user setting times 0.01, so a table value of 1 with a setting of 50 gives 0.5.
        /// </summary>
        public void Initialize()
        {
            sndPlayer = new SoundPlayer();
            sndPlayer.Initialize(null);
            sndPlayer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);

            sndCheer = new SoundCheer();
            sndCheer.Initialize(null);
            sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * 0.01f);

            sndCommentary = new SoundCommentary();
            sndCommentary.Initialize(null);
            sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * 0.01f);
        }

        public void Destroy()
        {
            // Each manager's own Destroy, which unloads cached clips, runs before its reference
            // is dropped.
            if (sndPlayer != null)
                sndPlayer.Destroy();
            if (sndCheer != null)
                sndCheer.Destroy();
            if (sndCommentary != null)
                sndCommentary.Destroy();
            sndPlayer = null;
            sndCheer = null;
            sndCommentary = null;
        }

        public void Update()
        {
        }

        /// <summary>
        /// Reports only the Max slot, so a cheer started by type through PlayCheer(CheerSoundType)
        /// does not count as playing here.
        /// </summary>
        public bool isPlayingCheer { get { return sndCheer.IsPlaying(CheerSoundType.Max); } }
        public bool isPlayingCommentary { get { return sndCommentary.IsPlaying(CommentarySoundType.Max); } }

        public void Pause()
        {
            // Of the effect sounds, all but CallTime are paused, so the time call goes on sounding,
            // while cheer and commentary pause entirely.
            sndPlayer.Pause(EffectSoundType.CallTime);
            sndCheer.Pause();
            sndCommentary.Pause();
        }

        public void UnPause()
        {
            sndPlayer.UnPause();
            sndCheer.UnPause();
            sndCommentary.UnPause();

            // Volumes are reapplied after resuming, so setting changes made while paused take
            // effect. Within this class, the effect volume is set only here and in Initialize.
            sndPlayer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);
            sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * 0.01f);
            sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * 0.01f);
        }

        //이미 Play하고 있다면 재시작, 아니라면 Play.
        public void PlaySound(EffectSoundType sndType)
        {
            if (!isValid)
                return;

            // A setting of exactly 0 skips the Play call altogether rather than playing at zero
            // volume.
            if (GameSetting.fVolume_EFFECT == 0f)
                return;

            sndPlayer.Play(sndType, true);
        }

        public void StopSound(EffectSoundType sndType)
        {
            if (!isValid)
                return;

            sndPlayer.Stop(sndType, 0f);
    	}

        public void PlayCheer(CheerSoundType sndType)
        {
            // Both PlayCheer overloads return quietly before Initialize, after Destroy, or when
            // the cheer setting is 0; only then does Break run ahead of the new cheer.
            if (sndCheer == null)
                return;

            if (GameSetting.fVolume_CHEERSONG == 0f)
                return;

            sndCheer.Break();

            sndCheer.Play(sndType, true);
        }

        public void PlayCheer(string cheer)
        {
            if (sndCheer == null)
                return;

            if (GameSetting.fVolume_CHEERSONG == 0f)
                return;

            sndCheer.Break();

            sndCheer.PlayCheer(cheer);
        }

        public void StopCheer(float fadeTime = 1f)
        {
            if (sndCheer == null)
                return;

            sndCheer.StopCheer(fadeTime);
        }

        public void PlayCommentary(string fileName)
        {
            // sndCommentary is used here without a null check, so call this only between
            // Initialize and Destroy.
            if (GameSetting.fVolume_COMMENTARY == 0f)
                return;

            sndCommentary.PlayCommentary(fileName);
        }

        /// <summary>
        /// Call after the cheer setting changes; before Initialize or after Destroy it does
        /// nothing.
        /// </summary>
        public void SetCheerVolume()
        {
            if (sndCheer != null)
                sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * 0.01f);
        }

        public void SetCommentaryVolume()
        {
            if (sndCommentary != null)
                sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * 0.01f);
        }

        #region Effect
        /// <summary>
        /// Loads a clip for every effect type from CallBall up to but not including Max, straight
        /// from Resources under Sound. Unlike the cheer and commentary managers, it has no cache
        /// and no extra Max slot.
        /// </summary>
        public class SoundPlayer : TSoundManager<EffectSoundType>
        {
            public new bool Initialize(GameObject root)
            {
                if (base.Initialize(root, EffectTypeComparer.comparer))
                {
                    for (EffectSoundType type = EffectSoundType.CallBall; type < EffectSoundType.Max; ++type)
                        AddSound(type);
                }

                return true;
            }

            public new void Destroy()
            {
                base.Destroy();
            }

            void AddSound(EffectSoundType type)
            {
                SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
                if (data == null)
                    return;

                // filepath is read as a path under Sound in Resources, so "x/y" loads Sound/x/y. A
                // missing table entry or clip leaves the type unregistered.
                AudioClip clip = Resources.Load<AudioClip>("Sound/" + data.filepath);
                if (null != clip)
                    Add(type, clip, data.adjustVolume / 100f, data.loop);
            }

            class EffectTypeComparer : IEqualityComparer<EffectSoundType>
            {
                public static EffectTypeComparer comparer = new EffectTypeComparer();

                int IEqualityComparer<EffectSoundType>.GetHashCode(EffectSoundType obj)
                {
                    return (int)obj;
                }
                bool IEqualityComparer<EffectSoundType>.Equals(EffectSoundType x, EffectSoundType y)
                {
                    return x == y;
                }
            }
        }
        #endregion
    }

    public static class GameSoundUtil
    {
        static int GetRandomValue(int maxValue)
        {
            // Unity's integer Random.Range excludes its maximum, so this returns 0 to maxValue -
            // 1. Each picker below has one case for every value that can come back.
            return UnityEngine.Random.Range(0, maxValue); 
        }

        /// <summary>
        //볼카운트에 따른 사운드
    	/// </summary>
        public static EffectSoundType GetCallBall(int ballCount)
        {
            // One call in three plays CallBall_2 whatever the count. Otherwise the sound is found
            // by its offset from CallBall, so ballCount 2 picks the member two places after
            // CallBall, and the enum's order must follow the counts.
            if (0 == GetRandomValue(3))
                return EffectSoundType.CallBall_2;

            return (EffectSoundType)((int)EffectSoundType.CallBall + ballCount);
        }

        //볼넷
        public static EffectSoundType GetCallBaseOnBalls()
        {
            // Each of the four variants has an equal chance. The return after the switch is never
            // reached, since every value Range can produce has a case, but the compiler requires a
            // return on every path.
            switch (GetRandomValue(4))
            {
                case 0: return EffectSoundType.CallBaseOnBalls;
                case 1: return EffectSoundType.CallBaseOnBalls_2;
                case 2: return EffectSoundType.CallBaseOnBalls_3;
                case 3: return EffectSoundType.CallBaseOnBalls_4;
            }

            return EffectSoundType.CallBaseOnBalls;
        }

        public static EffectSoundType GetCallFair()
        {
            switch (GetRandomValue(8))
            {
                case 0: return EffectSoundType.CallFair;
                case 1: return EffectSoundType.CallFair_2;
                case 2: return EffectSoundType.CallFair_3;
                case 3: return EffectSoundType.CallFair_4;
                case 4: return EffectSoundType.CallFair_5;
                case 5: return EffectSoundType.CallFair_6;
                case 6: return EffectSoundType.CallFair_7;
                case 7: return EffectSoundType.CallFair_8;
                    
            }

            return EffectSoundType.CallFair;
        }

        public static EffectSoundType GetCallHitByPitch()
        {
            switch (GetRandomValue(4))
            {
                case 0: return EffectSoundType.CallHitByPitch;
                case 1: return EffectSoundType.CallHitByPitch_2;
                case 2: return EffectSoundType.CallHitByPitch_3;
                case 3: return EffectSoundType.CallHitByPitch_4;
            }

            return EffectSoundType.CallHitByPitch;
        }

        //홈런
        public static EffectSoundType GetCallHomeRun()
        {
            switch (GetRandomValue(4))
            {
                case 0: return EffectSoundType.CallHomeRun;
                case 1: return EffectSoundType.CallHomeRun_2;
                case 2: return EffectSoundType.CallHomeRun_3;
                case 3: return EffectSoundType.CallHomeRun_4;
            }

            return EffectSoundType.CallHomeRun;
        }

        //인필드 플라이
        public static EffectSoundType GetCallInFieldFly()
        {
            switch (GetRandomValue(3))
            {
                case 0: return EffectSoundType.Call_InFieldFly;
                case 1: return EffectSoundType.Call_InFieldFly_2;
                case 2: return EffectSoundType.Call_InFieldFly_3;
            }

            return EffectSoundType.Call_InFieldFly;
        }

        public static EffectSoundType GetCallIntentionalWalk()
        {
            switch (GetRandomValue(4))
            {
                case 0: return EffectSoundType.Call_IBB;
                case 1: return EffectSoundType.Call_IBB_2;
                case 2: return EffectSoundType.Call_IBB_3;
                case 3: return EffectSoundType.Call_IBB_4;
            }

            return EffectSoundType.Call_IBB;
        }

        public static EffectSoundType GetCallOut()
        {
            // Two variants, so each has an even chance.
            switch (GetRandomValue(2))
            {
                case 0: return EffectSoundType.CallOut;
                case 1: return EffectSoundType.CallOut_2;
            }

            return EffectSoundType.CallOut;
        }

        public static EffectSoundType GetCallHomeOut()
        {
            switch (GetRandomValue(2))
            {
                case 0: return EffectSoundType.CallHomeOut;
                case 1: return EffectSoundType.CallHomeOut_2;
            }

            return EffectSoundType.CallHomeOut;
        }

        public static EffectSoundType GetCallSafe()
        {
            switch (GetRandomValue(8))
            {
                case 0: return EffectSoundType.CallSafe;
                case 1: return EffectSoundType.CallSafe_2;
                case 2: return EffectSoundType.CallSafe_3;
                case 3: return EffectSoundType.CallSafe_4;
                case 4: return EffectSoundType.CallSafe_5;
                case 5: return EffectSoundType.CallSafe_6;
                case 6: return EffectSoundType.CallSafe_7;
                case 7: return EffectSoundType.CallSafe_8;
            }

            return EffectSoundType.CallSafe;
        }

        public static EffectSoundType GetCallHomeSafe()
        {
            // Five variants, each picked with a chance of 1 in 5.
            switch (GetRandomValue(5))
            {
                case 0: return EffectSoundType.CallHomeSafe;
                case 1: return EffectSoundType.CallHomeSafe_2;
                case 2: return EffectSoundType.CallHomeSafe_3;
                case 3: return EffectSoundType.CallHomeSafe_4;
                case 4: return EffectSoundType.CallHomeSafe_5;
            }

            return EffectSoundType.CallHomeSafe;
        }

        public static EffectSoundType GetCallStrike()
        {
            // Eleven variants, each picked with a chance of 1 in 11, about 9%.
            switch (GetRandomValue(11))
            {
                case 0: return EffectSoundType.CallStrike;
                case 1: return EffectSoundType.CallStrike_2;
                case 2: return EffectSoundType.CallStrike_3;
                case 3: return EffectSoundType.CallStrike_4;
                case 4: return EffectSoundType.CallStrike_5;
                case 5: return EffectSoundType.CallStrike_6;
                case 6: return EffectSoundType.CallStrike_7;
                case 7: return EffectSoundType.CallStrike_8;
                case 8: return EffectSoundType.CallStrike_9;
                case 9: return EffectSoundType.CallStrike_10;
                case 10: return EffectSoundType.CallStrike_11;
            }

            return EffectSoundType.CallStrike;
        }

        public static EffectSoundType GetCallStrike2()
        {
            switch (GetRandomValue(7))
            {
                case 0: return EffectSoundType.CallStrike2;
                case 1: return EffectSoundType.CallStrike2_2;
                case 2: return EffectSoundType.CallStrike2_3;
                case 3: return EffectSoundType.CallStrike2_4;
                case 4: return EffectSoundType.CallStrike2_5;
                case 5: return EffectSoundType.CallStrike2_6;
                case 6: return EffectSoundType.CallStrike2_7;
                
            }

            return EffectSoundType.CallStrike2;
        }

        public static EffectSoundType GetCallStrikeOut()
        {
            // Four variants, each with a 1 in 4 chance, like the other pickers of that size.
            switch (GetRandomValue(4))
            {
                case 0: return EffectSoundType.CallStrikeOut;
                case 1: return EffectSoundType.CallStrikeOut_2;
                case 2: return EffectSoundType.CallStrikeOut_3;
                case 3: return EffectSoundType.CallStrikeOut_4;
            }

            return EffectSoundType.CallStrikeOut;
        }


    }
}
