/*
 * Keeps one persistent audio object that builds its own AudioSource for each configured sound and
 * plays sounds by name. The first instance claims the static slot and survives scene loads, while
 * later copies destroy themselves, so the sources exist only on the first.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public SoundController[] sounds;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second manager is removed and returns early, so it never adds sources or survives
            // a scene load.
            Destroy(gameObject);

            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (SoundController s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
            s.source.playOnAwake = s.playOnAwake;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Play("BackgroundMusic");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play(string name)
    {
        // Array.Find returns the first entry whose name matches; an unknown name yields null and
        // nothing plays.
        SoundController s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
        {
            return;
        }

        s.source.Play();
    }
}
