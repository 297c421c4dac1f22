using System;
using UnityEngine;

[Serializable]
public class MainMenuMusic : MonoBehaviour
{
    /// <summary>
    /// Reads the music and sfx preferences every frame and applies them to playback and the
    /// on-icons.
    /// </summary>
    public int music;

    public GameObject musicOn;

    private bool musicSwitch;

    public GameObject sfxOn;

    public GameObject mainCamera;

    public int sfx;

    public MainMenuMusic()
    {
        musicSwitch = true;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        music = PlayerPrefs.GetInt("music");
        sfx = PlayerPrefs.GetInt("sfx");
        if (music == 1)
        {
            // musicSwitch makes Play run once per switch-on instead of every frame. Pausing
            // re-arms it. Values other than 0 and 1 leave the current state unchanged.
            if (musicSwitch)
            {
                audio.Play();
                musicSwitch = false;
            }

            musicOn.renderer.enabled = true;
        }

        if (music == 0)
        {
            audio.Pause();
            musicOn.renderer.enabled = false;
            musicSwitch = true;
        }

        if (sfx == 0)
        {
            // sfx 0 mutes the main camera's audio source and hides sfxOn; sfx 1 reverses both.
            mainCamera.audio.mute = true;
            sfxOn.renderer.enabled = false;
        }

        if (sfx == 1)
        {
            mainCamera.audio.mute = false;
            sfxOn.renderer.enabled = true;
        }
    }
}
