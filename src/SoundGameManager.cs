/*
 * Keeps one persistent object that plays all game audio through three sources: one for music, one
 * for the looping gravel sound and one shared by short effects. Every play method first checks
 * that the saved sound setting equals 1, so nothing starts while sound is off. Music is chosen
 * from the level path each time it starts, and stopping stores the playback position so the next
 * start resumes from it. Because the effects share one source, a new effect cuts off the one still
 * playing.
 */
using UnityEngine;

public class SoundGameManager : MonoBehaviour
{
    public static SoundGameManager instance = null;
    private float musicTime;
    public AudioSource exfSource;
    public AudioSource musicSource;
    public AudioSource gravelSource;

    public AudioClip gravelSound;
    public AudioClip explosionSound;
    public AudioClip coinSound;
    public AudioClip touchSound;
    public AudioClip shootSound;
    public AudioClip jumpSound;
    public AudioClip gameMusic1;
    public AudioClip gameMusic2;
    public AudioClip powerClick;
    private string levelpath;

    private void Awake()
    {
        musicTime = 0;
        // The first instance becomes the shared one; any later copy, such as one in a reloaded
        // scene, destroys itself before it can be marked persistent.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
    private void SelectMusic()
    {
        LoadSettings();
        // Defaults to the first track so a level path outside the four listed still gets music;
        // levels 1 and 3 use track one, and levels 2 and 4 use track two.
        musicSource.clip = gameMusic1;
        if (levelpath.Equals("Levels1"))
        {
            musicSource.clip = gameMusic1;
        }
        else if (levelpath.Equals("Levels2"))
        {
            musicSource.clip = gameMusic2;
        }
        else if (levelpath.Equals("Levels3"))
        {
            musicSource.clip = gameMusic1;
        }
        else if (levelpath.Equals("Levels4"))
        {
            musicSource.clip = gameMusic2;
        }
    }
    public void StartMusic()
    {
        // Nothing happens while music is already playing, so repeated calls do not restart the
        // track.
        if (!musicSource.isPlaying && PlayerPrefsManager.instance.sound == 1)
        {
            SelectMusic();
            musicSource.volume = 0.3f;
            // Resumes from the position stored by StopMusic; musicTime goes back to 0 only in
            // Awake.
            musicSource.time = musicTime;
            musicSource.Play();
        }
    }
    public void StopMusic()
    {
        if (musicSource.isPlaying)
        {
            musicTime = musicSource.time;
            musicSource.Stop();
        }
    }
    public void PlayGravel()
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            gravelSource.clip = gravelSound;
            gravelSource.loop = true;
            // Gravel loops starting from silence, and SetGravelVolume then raises it.
            gravelSource.volume = 0;
            gravelSource.Play();
        }
    }
    public void SetGravelVolume(float volume)
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            gravelSource.volume = volume;
            // Pitch rises with volume, so volume 0.5 gives pitch 1.3 and volume 1 gives 1.6.
            gravelSource.pitch = 1 + volume * 0.6f;
        }
    }
    public void StopGravel()
    {
        // There is no sound check here, so the loop stops even if sound was switched off while it
        // played.
        gravelSource.Stop();
    }
    public void PlayCoin()
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            exfSource.clip = coinSound;
            exfSource.pitch = 1;
            exfSource.volume = 0.2f;
            exfSource.Play();
        }
    }
    public void PlayTouch()
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            exfSource.clip = touchSound;
            // Touch plays at one fifth speed, which also lowers its pitch.
            exfSource.pitch = 0.2f;
            exfSource.volume = 0.4f;
            exfSource.Play();
        }
    }
    public void PlayShoot()
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            exfSource.clip = shootSound;
            exfSource.pitch = 1;
            exfSource.volume = 1;
            exfSource.Play();
        }
    }
    public void PlayJump(float volume)
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            exfSource.clip = jumpSound;
            exfSource.pitch = 1;
            exfSource.volume = volume;
            exfSource.Play();
        }
    }
    public void PlayExplosion()
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            exfSource.clip = explosionSound;
            exfSource.pitch = 1;
            exfSource.volume = 1;
            exfSource.Play();
        }
    }
    public void PlayPowerClick(float pitch, float volume)
    {
        if (PlayerPrefsManager.instance.sound == 1)
        {
            exfSource.clip = powerClick;
            // The caller's pitch is scaled by 0.05, so a value of 20 gives normal pitch 1.
            exfSource.pitch = pitch * 0.05f;
            exfSource.volume = volume;
            exfSource.Play();
        }
    }
    private void LoadSettings()
    {
        PlayerPrefsManager.instance.Load();
        levelpath = PlayerPrefsManager.instance.GetLevelPath();
    }
}
