/*
 * Plays all game audio through three kinds of AudioSource, each found as a named child in Awake:
 * one music source, a round-robin set of effect sources, and indexed loop sources. The instance
 * that awakened last is published through GetInstance. Music fades, crossfades and loop fades are
 * timed in Update by elapsed counters, so callers only set targets, and Update starts queued music
 * once the current track has faded out. Every play path multiplies its volume by the per-clip
 * table built in Awake and by the optional per-scene overrides. Mute flags stop current playback
 * and drop new requests while they are set.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

[System.Serializable]
public class DFAudioPlayer : MonoBehaviour {
	
	[System.NonSerialized]
	static DFAudioPlayer instance;
	
	/// <summary>
	/// Per-scene volume multipliers supplied by SetVolumeOverrides. When this is null, every clip
	/// uses 1.
	/// </summary>
	Dictionary<string, float> sceneVolumeInfo;
	
	AudioSource musicSource;
	List<AudioSource> effectSourceList;
	/// <summary>
	/// Round-robin counter for effects. Only its value modulo the source count matters, and
	/// stopping or muting resets it to 0.
	/// </summary>
	int effectSourceIndex;
	List<AudioSource> loopSourceList;
	
	//background audio
	float musicFadeDuration = 1f;
	bool musicFading;
	/// <summary>
	/// Volume captured when a fade-out starts; Update scales it linearly down to zero.
	/// </summary>
	float musicVolume;
	float musicFadeTimeElapsed;
	
	string currentMusicClipName;
	
	/// <summary>
	/// Clip to start once the current fade-out finishes; null means nothing is queued. The delay,
	/// volume and loop fields below go with it.
	/// </summary>
	string pendingMusicClipName;
	float pendingMusicDelay;
	float pendingMusicVolume;
	bool pendingMusicLoop;
	
	//music crossfade
	bool musicCrossfading;
	float crossfadeTimeElapsed;
	/// <summary>
	/// Crossfade endpoints. crossfadeStartVolume is kept after the crossfade ends so that
	/// ResumeMusicFade can return to it.
	/// </summary>
	float crossfadeStartVolume;
	float crossfadeEndVolume;
	float crossfadeDuration;
	
	//loop audio
	List<float> loopAudioFadeDuration;
	/// <summary>
	/// Loop-fade lists run parallel to loopSourceList, one entry per source. Awake appends to all
	/// of them together, so their indexes line up.
	/// </summary>
	List<bool> loopAudioFading;
	List<float> loopAudioVolume;
	List<float> loopAudioFadeTimeElapsed;
	List<bool> loopAudioStopAfterFade;
	
	bool musicMuted;
	bool soundMuted;
	
	//sound playback cooltime
	System.Collections.Generic.Dictionary<string, System.DateTime> soundCooltimeDictionary;
	
	Dictionary<string, float> audioVolume;
	
	/// <summary>
	/// Minimum number of seconds between two plays of the same effect clip.
	/// </summary>
	[System.NonSerialized]
	static float soundPlaybackCooltime = 0.1f;
	
	public static DFAudioPlayer GetInstance() {
		
		return instance;
	}

	public virtual void Awake(){
		
		int i = 0;
		// The static instance is overwritten by whichever object awakens last.
		instance = this;
		
		effectSourceList = new List<AudioSource>();
		loopSourceList = new List<AudioSource>();
		loopAudioFadeDuration = new List<float>();
		loopAudioFading = new List<bool>();
		loopAudioVolume = new List<float>();
		loopAudioFadeTimeElapsed = new List<float>();
		loopAudioStopAfterFade = new List<bool>();
		
		// Only children with these exact names are picked up. Each match adds one source, and each
		// loop source also gets a fresh entry in every fade-state list.
		foreach (Transform child in gameObject.transform) {
			
			if(child.name == "Sound_Music_Source"){
				musicSource = child.gameObject.GetComponent<AudioSource>();
			} else if(child.name == "Sound_Effect_Source_0"){
				effectSourceList.Add(child.gameObject.GetComponent<AudioSource>());
			} else if(child.name == "Sound_Loop_Source_0"){
				loopSourceList.Add(child.gameObject.GetComponent<AudioSource>());
				
				loopAudioFading.Add(false);
				loopAudioFadeDuration.Add(0f);
				loopAudioFadeTimeElapsed.Add(0f);
				loopAudioVolume.Add(0f);
				loopAudioStopAfterFade.Add(false);
			}
		}
		
		if(musicSource != null){
			// spatialBlend 0 plays the source as 2D and reverbZoneMix 0 keeps it out of reverb
			// zones, so the listener's position never changes what is heard.
			musicSource.spatialBlend = 0;
			musicSource.reverbZoneMix = 0.00f;
		}
		
		for(i = 0; i < effectSourceList.Count; ++i){
			effectSourceList[i].spatialBlend = 0;
			effectSourceList[i].reverbZoneMix = 0.00f;
		}
		
		for(i = 0; i < loopSourceList.Count; ++i){
			loopSourceList[i].spatialBlend = 0;
			loopSourceList[i].reverbZoneMix = 0.00f;
		}
		
		if(musicSource == null)
			Debug.LogError("no music source");
		
		if(effectSourceList.Count == 0)
			Debug.LogError("no effect source");
		
		if(loopSourceList.Count == 0)
			Debug.LogError("no loop source");

		soundCooltimeDictionary = new System.Collections.Generic.Dictionary<string, System.DateTime>();
		
		// The stored setting, which defaults to 1, is reduced to 1 or 0 before being compared with
		// the loaded value that decides muting.
		musicMuted = (PlayerPrefs.GetInt("MusicSetting", 1) == 1 ? 1 : 0) == EmbeddedResourceLoader.bxn(6817);
		soundMuted = (PlayerPrefs.GetInt("SoundSetting", 1) == 1 ? 1 : 0) == EmbeddedResourceLoader.bxn(6829);

		audioVolume = new Dictionary<string, float>();
		/** EFFECT SOUND */
		audioVolume["AUDIO_button_sound_w"] = 1f;
		audioVolume["AUDIO_title_sound"] = 1f;
		audioVolume["AUDIO_CharacterSelectA_sound_w"] = 1f;
		audioVolume["AUDIO_CharacterSelectB_sound_w"] = 1f;
		audioVolume["AUDIO_Enterance_A_sound_w"] = 1f;
		/** BG MUSIC */
		audioVolume["AUDIO_MainA_music_w"] = 1f;
		audioVolume["AUDIO_Rank_music_w"] = 1f;
		audioVolume["AUDIO_Recruit_music_w"] = 1f;
		audioVolume["AUDIO_Upgrade_music_w"] = 1f;
		audioVolume["AUDIO_Inventory_music_w"] = 1f;
		audioVolume["AUDIO_Shop_music_w"] = 1f;
		audioVolume["AUDIO_Mission_music_w"] = 1f;
		audioVolume["AUDIO_MissionA_music_w"] = 1f;
		audioVolume["AUDIO_MissionA_combat_w"] = 1f;
		audioVolume["AUDIO_Wave_Intro_w"] = 1f;
		audioVolume["AUDIO_BossWave_Intro_w"] = 1f;
		audioVolume["AUDIO_SlayWave_Intro_w"] = 1f;
		audioVolume["AUDIO_GotWave_Intro_w"] = 1f;
		audioVolume["AUDIO_Wave_Result"] = 1f;
		audioVolume["AUDIO_Boss_Defeat_w"] = 1f;
		audioVolume["AUDIO_Mission_Result_w"] = 1f;
		audioVolume[SecondaryResourceLoader.bxs(6374)] = EmbeddedResourceLoader.ste(6913);
		audioVolume[SecondaryResourceLoader.bxs(6385)] = EmbeddedResourceLoader.ste(6917);
		audioVolume[SecondaryResourceLoader.bxs(6396)] = EmbeddedResourceLoader.ste(6921);
		audioVolume[SecondaryResourceLoader.bxs(6407)] = EmbeddedResourceLoader.ste(6925);
		audioVolume[SecondaryResourceLoader.bxs(6418)] = EmbeddedResourceLoader.ste(6929);
		audioVolume[SecondaryResourceLoader.bxs(6429)] = EmbeddedResourceLoader.ste(6933);
		audioVolume[SecondaryResourceLoader.bxs(6438)] = EmbeddedResourceLoader.ste(6937);
		audioVolume[SecondaryResourceLoader.bxs(6453)] = EmbeddedResourceLoader.ste(6941);
		audioVolume[SecondaryResourceLoader.bxs(6468)] = EmbeddedResourceLoader.ste(6945);
		audioVolume[SecondaryResourceLoader.bxs(6495)] = EmbeddedResourceLoader.ste(6949);
	}
	
	public virtual bool IsSfxMuted() {

		return soundMuted;
	}
	
	public virtual void SetMusicMuted(bool v) {
		musicMuted = v;
		// Muting music stops the track and forgets both the current and the queued clip, so a fade
		// that finishes later cannot start a track.
		if (musicMuted) {
			
			if (musicSource) {
				musicSource.Stop();
				musicSource.clip = null;
			}
			
			pendingMusicClipName = null;
			currentMusicClipName = null;
			
			musicCrossfading = false;
			musicFading = false;
		}
	}
	
	public virtual void SetSfxMuted(bool v) {
		soundMuted = v;
		
		if (soundMuted) {
			
			if (effectSourceList!= null) {
				for(int i = 0; i < effectSourceList.Count; ++i) {
					effectSourceList[i].Stop();
					effectSourceList[i].clip = null;
				}
			}
			
			effectSourceIndex = 0;
			
			if (loopSourceList != null) {
				for(int i = 0; i < loopSourceList.Count; ++i) {
					loopSourceList[i].Stop();
					loopSourceList[i].clip = null;
					
					loopAudioFading[i] = false;
				}
			}
		}
	}
	
	public virtual bool IsMusicMuted() {

		return musicMuted;
	}
	
	/// <summary>
	/// Clip names not in the table play at full volume 1.
	/// </summary>
	public virtual float GetAudioVolume(string audioClipName) {
		
		if(audioVolume.ContainsKey(audioClipName))
			return audioVolume[audioClipName];
		
		return 1f;
	}
	
	public virtual void SetVolumeOverrides(Dictionary<string, float> sceneVolumeInfo) {

		this.sceneVolumeInfo = sceneVolumeInfo;
	}
	
	float GetIndependentVolume(string audioClipName) {
		
		if(sceneVolumeInfo != null && sceneVolumeInfo.ContainsKey(audioClipName)) {
			return sceneVolumeInfo[audioClipName];
		}
		
		return 1f;
	}
	
	//====== fade music ========
	public virtual void FadeOutMusic(float fadeDuration) {
		
		if(musicSource == null)
			return;			
		
		// Captures the current source volume as the fade's starting point. Any crossfade in
		// progress is cancelled, so Update runs only the fade-out.
		this.musicFadeDuration = fadeDuration;
		this.musicFading = true;
		this.musicVolume = musicSource.volume;
		this.musicFadeTimeElapsed = 0f;
		this.musicCrossfading = false;
	}
	
	public virtual void QueueMusic(string fallbackClipName, float fallbackAudioDelay, float fallbackAudioVolume, bool fallbackAudioLoop, float musicFadeOutDuration) {
		
		// A negative volume means the clip's table volume is used. The clip is stored as pending
		// and is started by Update when the fade-out ends.
		if(fallbackAudioVolume < 0f)
			fallbackAudioVolume = GetAudioVolume(fallbackClipName);
		
		this.musicFadeDuration = musicFadeOutDuration;
		this.pendingMusicClipName = fallbackClipName;
		this.pendingMusicVolume = fallbackAudioVolume;
		this.pendingMusicLoop = fallbackAudioLoop;
		this.pendingMusicDelay = fallbackAudioDelay;
		
		FadeOutMusic(musicFadeOutDuration);
	}
	
	public virtual void CrossfadeMusic(float volumeScale, float fadeDuration) {
		
		if (musicSource == null) 
			return;
		
		// A crossfade request is ignored while a fade-out runs, because Update gives the fade-out
		// priority.
		if (musicFading)
			return;
		
		musicCrossfading = true;
		crossfadeStartVolume = musicSource.volume;
		// The end volume is relative to the start: a start of 0.8 with volumeScale 0.5 fades to
		// 0.4 and passes 0.6 halfway through.
		crossfadeEndVolume = crossfadeStartVolume * volumeScale;
		crossfadeTimeElapsed = 0f;
		crossfadeDuration = fadeDuration;
	}
	
	public virtual void ResumeMusicFade(float fadeDuration) {
		
		if (musicSource == null) 
			return;
		
		if (musicFading)
			return;
		
		musicCrossfading = true;
		// Reverses the last crossfade: the old start volume becomes the target and the current
		// volume becomes the new start. After dimming 0.8 to 0.4, this fades 0.4 back up to 0.8.
		crossfadeEndVolume = crossfadeStartVolume;
		crossfadeStartVolume = musicSource.volume;
		crossfadeTimeElapsed = 0f;
		crossfadeDuration = fadeDuration;
	}
	
	public virtual void StopAllAudio() {
		
		if (musicSource) {
			musicSource.Stop();
			musicSource.clip = null;
		}
		
		if (effectSourceList!= null) {
			for(int i = 0; i < effectSourceList.Count; ++i) {
				effectSourceList[i].Stop();
				effectSourceList[i].clip = null;
			}
		}
		
		effectSourceIndex = 0;
		
		if (loopSourceList != null) {
			for(int i = 0; i < loopSourceList.Count; ++i) {
				loopSourceList[i].Stop();
				loopSourceList[i].clip = null;
				loopAudioFading[i] = false;
			}
		}
		
		pendingMusicClipName = null;
		currentMusicClipName = null;
		
		musicCrossfading = false;
		musicFading = false;
	}
	
	public virtual void PlayMusic(string audioClipName){
		
		PlayMusic(audioClipName, 0f, EmbeddedResourceLoader.bxn(7061), true);
	}
	
	public virtual void PlayMusic(string audioClipName, float delay, float volume, bool loop) {
		
		if (musicMuted)
			return;
		
		if(volume < 0f)
			volume = GetAudioVolume(audioClipName);
		
		// The name is recorded before the clip lookup, so GetCurrentMusic reports it even when no
		// clip is found.
		currentMusicClipName = audioClipName;
		
		AudioClip audioClip = SpriteCache.pub().__n12200e3db252eac7e87be072(audioClipName);
		
		if(audioClip) {
			float independentVolume = GetIndependentVolume(audioClipName);
			PlayMusicWithIndependentVolume(audioClip, delay, volume * independentVolume, loop);
		}
	}
	
	void PlayMusicWithIndependentVolume(AudioClip audioClip, float delay, float volume, bool loop) {
		
		if (musicSource == null) 
			return;
		
		// Asking for the clip already playing does not restart it. The exception is during a
		// fade-out: then the clip restarts and the fade is cancelled.
		if (musicSource.clip == audioClip) {
			if (musicSource.isPlaying && !musicFading)
				return;
		}
		
		musicFading = false;
		
		musicSource.Stop();
		musicSource.volume = volume;
		musicSource.clip = audioClip;
		musicSource.loop = loop;
		
		// A positive delay uses PlayDelayed, which takes seconds.
		if (delay > 0f)
			musicSource.PlayDelayed(delay);
		else
			musicSource.Play();
	}
	
	/// <summary>
	/// Both overloads only forward to PlayMusic with the same arguments.
	/// </summary>
	public virtual void __nbeead77994cf573341ec17b5(string audioClipName) {
		PlayMusic(audioClipName);
	}

	public virtual void __nbeead77994cf573341ec17b5(string audioClipName, float delay, float volume, bool loop) {
		PlayMusic(audioClipName, delay, volume, loop);
	}

	public virtual string GetCurrentMusic() {
		
		return currentMusicClipName;
	}
	
	//=== effect audio ====
	
	public virtual void PlaySfx(string audioClipName) {		
		PlaySfx(audioClipName, GetAudioVolume(audioClipName));
	}
	
	public virtual void PlaySfx(string audioClipName, float volume) {
		
		if (soundMuted) 
			return;
		
		if(volume < 0f)
			volume = GetAudioVolume(audioClipName);
		
		AudioClip audioClip = SpriteCache.pub().__nd841846d6188b78e06fc16db(audioClipName);
		
		if(audioClip) {
			
			//sound cooltime
			if(soundCooltimeDictionary.ContainsKey(audioClipName)) {
				
				// Plays of the same clip closer together than soundPlaybackCooltime are dropped.
				// After a play at 0 s, a retry at 0.05 s returns here, while one at 0.12 s plays
				// and restarts the timer. A dropped play does not move the timestamp.
				float valueSeconds = (float)(System.DateTime.Now - soundCooltimeDictionary[audioClipName]).TotalSeconds; 
				
				if(valueSeconds < soundPlaybackCooltime)
					return;
				
				soundCooltimeDictionary[audioClipName] = System.DateTime.Now;
			} else {
				soundCooltimeDictionary[audioClipName] = System.DateTime.Now;
			}
			
			float independentVolume = GetIndependentVolume(audioClipName);
			PlaySoundWithIndependentVolume(audioClip, volume * independentVolume);
		}
	}
	
	void PlaySoundWithIndependentVolume(AudioClip audioClip, float volume) {
		
		if(effectSourceList == null || effectSourceList.Count == 0)
			return;
		
		// Effects rotate through the sources using PlayOneShot. With three sources, calls 0, 1, 2
		// and 3 use sources 0, 1, 2 and 0, which spreads overlapping sounds across them.
		effectSourceList[effectSourceIndex % effectSourceList.Count].PlayOneShot(audioClip, volume);
		
		effectSourceIndex++;
	}
	
	public virtual void ResetSfxCooldown(string audioClipName)
	{
		if(soundCooltimeDictionary.ContainsKey(audioClipName))
			soundCooltimeDictionary[audioClipName] = System.DateTime.Now.AddSeconds(-1 * soundPlaybackCooltime * 5);
	}
	
	//==== loop audio ====
	
	public virtual void PlayLayer(string audioClipName) {
		
		PlayLayer(EmbeddedResourceLoader.bxn(7093), audioClipName, EmbeddedResourceLoader.bxn(7097));
	}
	
	public virtual void PlayLayer(int index, string audioClipName) {
		
		PlayLayer(index, audioClipName, EmbeddedResourceLoader.bxn(7101));
	}
	
	public virtual void PlayLayer(string audioClipName, float volume) {
		
		PlayLayer(EmbeddedResourceLoader.bxn(7105), audioClipName, volume);
	}
	
	/// <summary>
	/// Loop layers are silenced by the sound-effect mute, not by the music mute.
	/// </summary>
	public virtual void PlayLayer(int index, string audioClipName, float volume) {
		
		if (soundMuted)
			return;
		
		if(volume < 0f)
			volume = GetAudioVolume(audioClipName);
		
		AudioClip audioClip = SpriteCache.pub().__nd841846d6188b78e06fc16db(audioClipName);
		
		if(audioClip) {
			float independentVolume = GetIndependentVolume(audioClipName);
			PlaySoundAtIndexWithIndependentVolume(index, audioClip, volume * independentVolume);
		}
	}
	
	void PlaySoundAtIndexWithIndependentVolume(int index, AudioClip audioClip, float volume) {
		
		// Indexes past the last loop source are ignored.
		if(loopSourceList.Count <= index)
			return;
		
		// If the same clip is already playing on this layer, only its volume changes. Otherwise
		// the source restarts with the new clip and any fade on it is cancelled.
		if (loopSourceList[index].clip == audioClip) {
			if (loopSourceList[index].isPlaying) {
				loopSourceList[index].volume = volume;
				return;
			}
		}
		
		loopSourceList[index].Stop();
		loopSourceList[index].volume = volume;
		loopSourceList[index].clip = audioClip;
		loopSourceList[index].loop = EmbeddedResourceLoader.bxn(7113) != 0;
		loopSourceList[index].Play(1);
		loopAudioFading[index] = false;
	}
	
	public virtual void ResetLayer(int index, float volume) {
		
		// Rewinds a layer that has a clip and cancels its fade; a layer with no clip is left
		// untouched.
		if(loopSourceList[index].clip == null)
			return;
		
		loopAudioFading[index] = false;
		
		loopSourceList[index].time = EmbeddedResourceLoader.bxn(7129);
		loopSourceList[index].volume = volume;
	}
	
	public virtual void SetLayerVolume(int index, float volume) {
		
		loopSourceList[index].volume = volume;
	}
	
	public virtual void FadeOutLayer(float fadeDuration) {
		
		// The single-argument form always fades layer 1.
		FadeOutLayer(1, fadeDuration);
	}
	
	public virtual void FadeOutLayer(int index, float fadeDuration) {
		
		if(loopSourceList.Count <= index)
			return;
		
		// A duration of zero or less stops the layer at once, so Update never divides by that
		// duration.
		if (fadeDuration <= 0f) {
			loopSourceList[index].Stop();
			loopSourceList[index].clip = null;
			return;
		}
	
		loopAudioFadeDuration[index] = fadeDuration;
		loopAudioFading[index] = true;
		loopAudioVolume[index] = loopSourceList[index].volume;
		loopAudioFadeTimeElapsed[index] = 0f;
		loopAudioStopAfterFade[index] = true;
	}
	
	public virtual void SetLayerFade(int index, float fadeDuration) {
		
		if(loopSourceList.Count <= index)
			return;
		
		if (fadeDuration <= 0f) {
			loopSourceList[index].volume = EmbeddedResourceLoader.bxn(7157);
			return;
		}
		
		loopAudioFadeDuration[index] = fadeDuration;
		loopAudioFading[index] = true;
		loopAudioVolume[index] = loopSourceList[index].volume;
		loopAudioFadeTimeElapsed[index] = 0f;
		// Unlike FadeOutLayer, the source keeps playing, and Update sets its volume back to 1 when
		// the fade ends.
		loopAudioStopAfterFade[index] = false;
	}
	
	// Update is called once per frame
	public virtual void Update() {
		
		//========= music ===========
		float t;
		
		// The music fade-out outranks a crossfade: while it runs, the crossfade branch is skipped.
		if(musicFading) {
			// t is elapsed/duration, and elapsed grows after the volume is set. With a 1 s fade
			// and 0.25 s frames, the volumes are 100%, 75%, 50% and 25%, and then the source
			// stops.
			t = musicFadeTimeElapsed/musicFadeDuration;
			if(t >= 1f) {
				
				musicFading = false;
				musicSource.Stop();
				musicSource.clip = null;
				
				if(pendingMusicClipName != null) {
					
					PlayMusic(pendingMusicClipName, pendingMusicDelay, pendingMusicVolume, pendingMusicLoop);
					pendingMusicClipName = null;
				}
				
				// Returning here also skips the loop-layer fades for this frame.
				return;
			}
			
			musicSource.volume = (1f-t)*musicVolume;
			musicFadeTimeElapsed += Time.deltaTime;
			
		} else if(musicCrossfading) {
			
			t = crossfadeTimeElapsed/crossfadeDuration;
			if(t >= 1f) {
				musicCrossfading = false;
				// Clamping t to 1 lands the volume exactly on crossfadeEndVolume on the last
				// frame.
				t = 1f;
			}
			
			musicSource.volume = (1f-t)*crossfadeStartVolume + t*crossfadeEndVolume;
			crossfadeTimeElapsed += Time.deltaTime;
		}
		
		//========= loop music ========
		for(int i = 0; i < loopAudioFading.Count; ++i) {
			
			if(loopAudioFading[i]) {
				
				float fadeT = loopAudioFadeTimeElapsed[i]/loopAudioFadeDuration[i];
				
				if(fadeT >= 1f) {
					
					loopAudioFading[i] = false;
					
					if(loopAudioStopAfterFade[i]) {
						
						loopSourceList[i].Stop();
						loopSourceList[i].clip = null;
					} else {
						
						loopSourceList[i].volume = 1f;
					}
					
					// When one layer finishes, the loop exits, so layers after it continue fading
					// on the next frame.
					break;
				}
				
				// Loop fades are linear, from the volume captured at the start down toward zero.
				loopSourceList[i].volume = (1f - fadeT)*loopAudioVolume[i];
				loopAudioFadeTimeElapsed[i] = loopAudioFadeTimeElapsed[i] + Time.deltaTime;
			}
		}
	}
}
