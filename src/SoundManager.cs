using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects. It is created in the SplashScene and kept between scenes.
/// The music state is saved in the player prefs.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager singleton { get; private set; }

    [Header("Music")]
    public AudioClip menuBackgroundMusic;
    public AudioClip gameBackgroundMusic;

    [Header("Sound effects")]
    public AudioClip buttonClickSound;
    public AudioClip clickOnDestroyObjectSound;
    public AudioClip clickOnPowerUp;
    public AudioClip explosionSound;
    public AudioClip gameOverSound;

    public bool musicState = true;

    private AudioSource musicSource;
    private AudioSource soundFXSource;

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);

            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            soundFXSource = gameObject.AddComponent<AudioSource>();

            musicState = PlayerPrefs.GetInt(GameSettings.SOUND_STATE_PP, 1) == 1;
            musicSource.mute = !musicState;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public void PlayBackgroundMusic(AudioClip music)
    {
        // keep the music going when it is already the one playing
        if (musicSource.clip == music && musicSource.isPlaying)
        {
            return;
        }
        musicSource.clip = music;
        musicSource.Play();
    }

    public void PlaySoundFX(AudioClip soundFX)
    {
        soundFXSource.PlayOneShot(soundFX);
    }

    public void UpdateMusicState(bool state)
    {
        musicState = state;
        PlayerPrefs.SetInt(GameSettings.SOUND_STATE_PP, musicState ? 1 : 0);
        PlayerPrefs.Save();
        musicSource.mute = !musicState;

        Debug.Log("Saved sound state. Sound state: " + PlayerPrefs.GetInt(GameSettings.SOUND_STATE_PP));
    }
}
