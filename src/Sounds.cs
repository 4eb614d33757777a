/*
 * Plays all game audio through AudioSources it adds to itself in Awake: one for overlapping
 * effects, two looping music sources on separate mixer groups, and one looping ambience source.
 * New music alternates between the two music sources while the old group's "Volume" parameter is
 * faded down with LeanTween. Each fade's tween id is kept per group in mixers, so a later fade can
 * cancel it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class Sounds : MonoBehaviour {
	public AudioClip BGMBonusNeon;
	public AudioClip BGMCaves;

	public AudioClip AMBWaves;
	public AudioClip AMBOceanNightClear;

	public AudioMixerGroup SFXAudioMixer;
	public AudioClip SFXLevelClear1;
	public AudioClip SFXLevelClear2;
	public AudioClip SFXLevelClearCave;
	public AudioClip SFXLevelClearSunset1;
	public AudioClip SFXLevelClearSunset2;
	public AudioClip SFXHintReveal;
	public AudioClip SFXAllHintsRevealed;
	public AudioClip SFXMirrorHit;
	public AudioClip SFXDiamondCatch;
	public AudioClip SFXEnitityRotate;
	public AudioClip SFXEntityMove;
	public AudioClip SFXEntitySpawnFloor;
	public AudioClip SFXEntitySpawnManual;
	public AudioClip SFXEntitySelect;
	public AudioClip SFXCameraSwoosh1;
	public AudioClip SFXCameraSwoosh2;
	public AudioClip SFXCameraSwooshBack;
	public AudioClip SFXWarp;
	public AudioClip SFXTutorialChimeCorrect;
	public AudioClip SFXGraphicGlitchStatic1;
	public AudioClip SFXGraphicGlitchStatic2;
	public AudioClip SFXButtonGUI;
	private AudioSource SFXAudio;

	public AudioMixerGroup BGMAudioMixer;
	public AudioMixerGroup BGMAudioMixerChannel1;
	public AudioMixerGroup BGMAudioMixerChannel2;
	private AudioSource BGMAudio1; 
	private AudioSource BGMAudio2; 
	public int BGMAudioInUse = 1;
	public string BGMCurrentlyPlayingName;

	public AudioMixerGroup AmbienceAudioMixer;
	private AudioSource AmbienceAudio;

	/// <summary>
	/// Fade records, one per mixer group instance id, each holding that group's latest LeanTween
	/// id.
	/// </summary>
	public List<Mixer> mixers = new List<Mixer>();
	[System.Serializable]
	public class Mixer{
		public int uid;
		public int tweenID;	
	}


	// Singleton
	protected Sounds () {}
	private static Sounds _instance = null;
	public static Sounds Instance{
		get{
			// Cached after the first scene search, and stays null if no Sounds exists in the
			// scene.
			if(_instance == null){
				_instance = FindObjectOfType(typeof(Sounds)) as Sounds;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Play and the other methods use these sources, so Awake must run before any of them is
	/// called.
	/// </summary>
	void Awake(){
		SFXAudio = gameObject.AddComponent<AudioSource>();
		SFXAudio.outputAudioMixerGroup = SFXAudioMixer;
		SFXAudio.rolloffMode = AudioRolloffMode.Linear;
		SFXAudio.playOnAwake = false;

		BGMAudio1 = gameObject.AddComponent<AudioSource>();
		BGMAudio2 = gameObject.AddComponent<AudioSource>();

		BGMAudio1.loop = true;
		BGMAudio2.loop = true;

		BGMAudio1.playOnAwake = false;
		BGMAudio2.playOnAwake = false;

		BGMAudio1.outputAudioMixerGroup = BGMAudioMixerChannel1;
		BGMAudio2.outputAudioMixerGroup = BGMAudioMixerChannel2;

		AmbienceAudio = gameObject.AddComponent<AudioSource>();
		AmbienceAudio.loop = true;
		AmbienceAudio.playOnAwake = false;
		AmbienceAudio.outputAudioMixerGroup = AmbienceAudioMixer;
	}

	/// <summary>
	/// When pitch is set, each play gets a random pitch from 0.95 to 1.05, so repeated effects
	/// sound less alike.
	/// </summary>
	public void Play(AudioClip value, bool pitch=false){
		if(pitch){
			SFXAudio.pitch = Random.Range(0.95f, 1.05f);
		} else {
			SFXAudio.pitch = 1f;
		}
		SFXAudio.PlayOneShot(value);
	}


	public void PlayBGM(AudioClip value){
		// For the same clip there is no restart; only the active channel is raised back to 0 dB,
		// which undoes a fade-out.
		if(value.name == BGMCurrentlyPlayingName){
			if(BGMAudioInUse == 1){
				BGMAudioMixerChannel1.audioMixer.SetFloat("Volume", 0);
			}
			if(BGMAudioInUse == 2){
				BGMAudioMixerChannel2.audioMixer.SetFloat("Volume", 0);
			}
		} else {
			// Example: with source 1 active, the clip starts on source 2 while channel 1 fades to
			// -80 dB over 2 s, and BGMAudioInUse becomes 2.
			if(BGMAudioInUse == 1){
                // Set the incoming channel back to 0 dB before it starts, and stop a fade still
                // running on it, because an earlier fade may have left it silent.
                LeanTween.cancel(gameObject, GetMixer(BGMAudioMixerChannel2.GetInstanceID()).tweenID);
                BGMAudioMixerChannel2.audioMixer.SetFloat("Volume", 0);
				FadeMixer(BGMAudioMixerChannel1, -80, 2f, 0);
				BGMAudioInUse = 2;
				BGMAudio2.volume = 1;
				BGMAudio2.clip = value;
				BGMAudio2.Play();
				BGMCurrentlyPlayingName = value.name;
			} else {
                LeanTween.cancel(gameObject, GetMixer(BGMAudioMixerChannel1.GetInstanceID()).tweenID);
                BGMAudioMixerChannel1.audioMixer.SetFloat("Volume", 0);
				FadeMixer(BGMAudioMixerChannel2, -80, 2f, 0);
				BGMAudioInUse = 1;
				BGMAudio1.volume = 1;
				BGMAudio1.clip = value;
				BGMAudio1.Play();
				BGMCurrentlyPlayingName = value.name;
			}
		}
	}


	public void StopBGM(){
		// The next PlayBGM therefore starts on source 2, and the cleared name lets any clip start
		// again.
		BGMAudioInUse = 1;
		BGMAudio1.volume = 0;
		BGMAudio2.volume = 0; 
		BGMAudio1.Stop();
		BGMAudio2.Stop();
		BGMCurrentlyPlayingName = string.Empty;
	}

	public void PlayAmbience(AudioClip value){
        AmbienceAudioMixer.audioMixer.SetFloat("Volume", 0);
		// The clip restarts only when its name differs, so asking for the same clip again does not
		// cut it off.
		if(AmbienceAudio.clip == null || value.name != AmbienceAudio.clip.name){
			AmbienceAudio.clip = value;
			AmbienceAudio.Play();
		}
	}
	public void StopAmbience(){
		AmbienceAudio.Stop();
	}



	public void FadeMixer(AudioMixerGroup mixer, float volume, float time, float delay = 0){
		Mixer m = GetMixer(mixer.GetInstanceID());
		// Cancelling first keeps two fades from fighting over one parameter, and the new fade
		// starts from the current value.
		LeanTween.cancel(gameObject, m.tweenID);
		float currentVolume;

		mixer.audioMixer.GetFloat("Volume", out currentVolume);
		m.tweenID = LeanTween.value(gameObject, currentVolume, volume, time).setDelay(delay).setOnUpdate((float val)=>{
			mixer.audioMixer.SetFloat("Volume", val);
		}).id;

		m.uid = mixer.GetInstanceID();
		// Mixer has no Equals override, so Contains compares references and each record is added
		// once.
		if(!mixers.Contains(m)){
			mixers.Add(m);
		}
	}
	private Mixer GetMixer(int uid){		
		foreach (var m in mixers) {
			if(m.uid == uid){
				return m;
			}
		}

		// When nothing matches, a fresh record with default ids is returned, and it is not yet in
		// the list.
		return new Mixer();
	}
}
