/*
 * Keeps one persistent music player across scenes. The first instance survives scene loads and
 * later copies destroy themselves in Awake. On every scene load, the surviving instance picks a
 * random clip and loops it at the stored music volume. OptionsController adjusts the volume live
 * through ChangeVolume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    public AudioClip[] levelMusicChangeArray;

    public static MusicManager instance = null;
    AudioSource audioSource;
    AudioClip thisLevelMusic;

    private void Awake()
    {
        MakeSingelton();
        audioSource = GetComponent<AudioSource>();
    }

    private void MakeSingelton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        PlayMusic();
    }

    public void PlayMusic()
    {
        float volume = PlayerPrefsManager.GetMusicState();

        // The array needs at least one entry. A null pick skips playback and leaves the current
        // clip unchanged.
        AudioClip tmpClip = levelMusicChangeArray[UnityEngine.Random.Range(0, levelMusicChangeArray.Length)];

        if (tmpClip)
        {
            audioSource.clip = tmpClip;
            audioSource.volume = volume;
            audioSource.loop = true;
            audioSource.Play();
        }
    }

    public void ChangeVolume(float volume)
    {
        audioSource.volume = volume;
    }
}
