/*
 * Declares callbacks receiving a BaseAudio on play completion and on stop, plus a lookup from an
 * int id to a sound URL string.
 */
using UnityEngine;

namespace Engine.Audio
{
	public interface IBaseAudioListener
	{
		void OnPlayComplete(BaseAudio baseAudio);

		void OnStop(BaseAudio baseAudio);
	}
	public interface IAudioSystemListener
	{
		string GetSoundURLByID(int id);
	}
}
