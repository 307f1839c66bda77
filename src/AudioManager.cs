/*
 * Plays the game's sounds through two AudioSources. Short effects go to sfxSource with
 * PlayOneShot, so several can overlap without cutting each other off. Background tracks replace
 * the clip on musicSource and loop until StopMusic or another track starts. Other classes reach it
 * through SharedInstance, which stays null until the first instance's Awake runs.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [SerializeField] AudioSource musicSource;
    [SerializeField] AudioSource sfxSource;

    [SerializeField] AudioClip buttonClip;
    [SerializeField] AudioClip levelButtonClip;
    [SerializeField] AudioClip gameOverClip;

    [SerializeField] AudioClip gameCompleteClip;
    [SerializeField] AudioClip menuBGClip;
    [SerializeField] AudioClip gamePlayBGClip;


    #region SINGLETON PATTERN
    static AudioManager _instance;

    public static AudioManager SharedInstance
    {
        get { return _instance; }
    }
    #endregion


    #region UNITY CALLBACKS
    /// <summary>
    /// The first instance registers itself and survives scene loads, and any later copy is
    /// destroyed at once so only one pair of sources plays.
    /// </summary>
    void Awake()
    {
        //Singleton
        if (_instance == null)
        {
            _instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    #endregion


    public void PlayButtonClickedSound()
    {
        sfxSource.PlayOneShot(buttonClip);
    }

    public void PlayLevelButtonSound()
    {
        sfxSource.PlayOneShot(levelButtonClip);
    }

    public void PlayGameOverSound()
    {
        sfxSource.PlayOneShot(gameOverClip);
    }

    public void PlayGameCompleteSound()
    {
        sfxSource.PlayOneShot(gameCompleteClip);
    }

    public void PlayMenuBGSound()
    {
        musicSource.clip = menuBGClip;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void PlayGamePlayBGSound()
    {
        musicSource.clip = gamePlayBGClip;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }
}
