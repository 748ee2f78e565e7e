/*
 * Keeps one music player alive across scene loads: the first instance is kept through loads and
 * later copies destroy themselves. On each scene load it picks the clip at the active scene's
 * build index and plays it looped at the stored music volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{

    public AudioClip[] levelMusicChangeArray;
    public static MusicManager instance = null;

    private AudioSource audioSource;

    private AudioClip thisLevelMusic;

    private void Awake()
    {
        MakeSingleton();
        audioSource = GetComponent<AudioSource>();
    }

    private void MakeSingleton()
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

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }    

    void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        PlayMusic();
    }

    public void PlayMusic()
    {
        var volume = PlayerPrefsManager.GetMusicState();
        var level = SceneManager.GetActiveScene().buildIndex;        
        // The array needs an entry for every build index; a null entry leaves the current music
        // playing.
        AudioClip nextLevelMusic = levelMusicChangeArray[level];
        if (nextLevelMusic)
        {
            audioSource.clip = nextLevelMusic;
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
