/*
 * Wraps the audio natives. PlaySound loads the needed banks, swaps the given sound id for a fresh
 * one, and plays the sound from an entity or the frontend. It returns the id the caller needs to
 * stop the sound later with ClearSoundID.
 */
using GTA;
using GTA.Math;

using GTA.Native;

namespace Hangars {
	public class Sound {
		public static int PlaySound(string audioName, string soundLibrary = "", string AmbientSoundBank = "", int sndID = -1, Entity entity = null) {
			if (AmbientSoundBank != "") {
				Function.Call(Hash.REQUEST_AMBIENT_AUDIO_BANK, AmbientSoundBank, 0, -1);
			}
			if (soundLibrary != "") {
				RequestScriptAudioBank(soundLibrary);
			}
			// Passing -1 plays an untracked sound and returns -1; any other id is stopped,
			// released and replaced by a new one.
			ClearSoundID(sndID);
			if (sndID != -1) {
				sndID = Function.Call<int>(Hash.GET_SOUND_ID);

			}
			if (entity != null)
				Function.Call(Hash.PLAY_SOUND_FROM_ENTITY, sndID, audioName, entity, soundLibrary, 0, 0);
			else
				Function.Call(Hash.PLAY_SOUND_FRONTEND, sndID, audioName, soundLibrary, 0);
			return sndID;

		}

		public static void ClearSoundID(int sndID) {
			if (sndID != -1) {
				Function.Call(Hash.STOP_SOUND, sndID);
				Function.Call(Hash.RELEASE_SOUND_ID, sndID);
			}
		}

		public static void RequestScriptAudioBank(string name) {
			// This blocks the script, waiting 1 ms per try, until the bank loads or a second has
			// passed.
			int timeout = Game.GameTime + 1000;
			while (!Function.Call<bool>(Hash.REQUEST_SCRIPT_AUDIO_BANK, name, false) && Game.GameTime < timeout)
				Script.Wait(1);
		}

		public static void ReleaseScriptAudioBank(string name) {
			Function.Call(Hash.RELEASE_NAMED_SCRIPT_AUDIO_BANK, name);
		}


	}
}
