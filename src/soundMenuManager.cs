/*
 * Persistent player for menu music and short effects. The first instance becomes the static
 * instance and survives scene loads; later copies destroy themselves. Music resumes from the
 * position saved by the last StopMusic. Every sound is skipped unless PlayerPrefsManager.sound is
 * 1.
 */
using UnityEngine;

public class SoundMenuManager : MonoBehaviour {

	public static SoundMenuManager instance = null;

	float musicTime; 

	public AudioSource exfSource;
	public AudioSource musicSource;
	public AudioClip menuClickSound;
	public AudioClip cashSound;
	public AudioClip menuMusic;


	void Awake () {
		musicTime = 0;

		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
			// Returns early so the duplicate is never marked DontDestroyOnLoad.
			return;
		}	
		DontDestroyOnLoad (gameObject);
	}
	
	public void StartMusic(){
		// Skipped while the music is already playing, so repeated calls don't restart the track.
		if(!musicSource.isPlaying && PlayerPrefsManager.instance.sound == 1){
			musicSource.clip = menuMusic;
			musicSource.volume = 0.3f;
			musicSource.time = musicTime;
			musicSource.Play();
		}
	}

	public void StopMusic(){
		if(musicSource.isPlaying){
			// Remembers the position for the next StartMusic.
			musicTime = musicSource.time;
			musicSource.Stop();
		}
	}

	public void PlayClick(){
		if (PlayerPrefsManager.instance.sound == 1) {
			// All effects share one source, so a new effect cuts off the one playing.
			exfSource.clip = menuClickSound;
			exfSource.Play ();
		}
	}

	public void PlayCash(){
		if (PlayerPrefsManager.instance.sound == 1) {
			exfSource.clip = cashSound;
			exfSource.Play ();
		}
	}

	public void PlaySingle(AudioClip clip){
		if (PlayerPrefsManager.instance.sound == 1) {
			exfSource.clip = clip;
			exfSource.Play ();
		}
	}
}
