/*
 * Plays looping music and one-shot sounds from an object that survives scene loads and is made on
 * first access to Instance. Awake reads both volumes and starts the music at once.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects, kept across scenes. Volumes come from PlayerPrefs (1 when unset) and
/// are saved only by Save.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance = null;

    public float soundV;
    public float musicV;

    private AudioSource music;
    private AudioSource sound;
    private AudioClip btnClip;
    /// <summary>
    /// Five slots are filled from Sound/Attack0 to Sound/Attack4, so PlayAtkSound takes an index
    /// from 0 to 4.
    /// </summary>
    private AudioClip[] atkClips = new AudioClip[5];

    public static AudioManager Instance
    {
        get
        {
            if (null == _instance)
            {
                GameObject go = new GameObject("AudioManager");
                _instance = go.AddComponent<AudioManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // GetFloat returns 1 when the key was never saved.
        soundV = PlayerPrefs.GetFloat("SoundV", 1);
        musicV = PlayerPrefs.GetFloat("MusicV", 1);
        sound = gameObject.AddComponent<AudioSource>();
        music = gameObject.AddComponent<AudioSource>();
        btnClip = Resources.Load<AudioClip>("Sound/Button");
        for (int i = 0; i < atkClips.Length; i++)
        {
            atkClips[i] = Resources.Load<AudioClip>("Sound/Attack" + i);
        }
        music.clip = Resources.Load<AudioClip>("Sound/Music");
        music.loop = true;
        music.volume = musicV;
        music.Play();
    }

    public void PlayerBtnSound()
    {
        sound.PlayOneShot(btnClip, soundV);
    }

    public void PlayAtkSound(int index)
    {
        sound.PlayOneShot(atkClips[index], soundV);
    }

    public void SetSV(float v)
    {
        // The value is only stored, and the next one-shot uses it; SetMV also changes the playing
        // music at once.
        soundV = v;
    }

    public void SetMV(float v)
    {
        musicV = v;
        music.volume = v;
    }

    public void Save()
    {
        // Without this call, volume changes last only until the program ends.
        PlayerPrefs.SetFloat("SoundV", soundV);
        PlayerPrefs.SetFloat("MusicV", musicV);
    }
}
