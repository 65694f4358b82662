using UnityEngine;

/// <summary>
/// Serializable so AudioManager's array is editable in the inspector; source is filled at runtime.
/// </summary>
[System.Serializable]
public class SoundController
{
    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;

    public bool loop;
    public bool playOnAwake;

    [HideInInspector]
    public AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
