/*
 * Background music contract: play a track with optional force, fade and delay, stop a given track
 * with a fade, or stop without naming one.
 */
namespace Match
{
	public interface ISoundBGM
	{
		void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f);

		void StopBGMSound(BGMSoundType eType, float fadeTime = 0f);

		void StopBGMSound();
	}
}
