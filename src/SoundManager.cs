/*
 * Holds named clips set in the inspector and plays them by name through one AudioSource per entry.
 * These sources are created on this GameObject in Awake, only by the instance that is kept. Play
 * and PlayLoop take the first Sound with a matching name, set its pitch on both the Sound and its
 * source, and differ only in the loop flag. PlayLoop also returns the entry.
 */
using UnityEngine;
using UnityEngine.Audio;


[System.Serializable]
public class Sound
{

    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume = 1f;
    [Range(.1f, 3f)]
    public float pitch = 1;

    [HideInInspector]
    public AudioSource source;

}
public class SoundMananger : MonoBehaviour
{

    public Sound[] sounds;
    public static SoundMananger instance;

    void Awake()
    {

        if (instance == null)
            instance = this;
        else
        {
            Destroy(this.gameObject);
            return;
        }
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }

    }

    public void Play(string name, float pitch = 1)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.pitch = pitch;
        s.pitch = pitch;
        s.source.loop = false;
        s.source.Play();
    }

    public Sound PlayLoop(string name, float pitch = 1)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.pitch = pitch;
        s.pitch = pitch;
        s.source.loop = true;
        s.source.Play();
        return s;
    }
}
