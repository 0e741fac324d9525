/*
 * Gives each Sound entry its own AudioSource in Awake, copying clip, volume and pitch, so Play can
 * later find an entry by name and start it.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

/*
-Sound Manager
 */

public class Audiomanager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }
    }


    public void Play(string name)
    {
        // The first match wins if names repeat; an unknown name only logs.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if(s!= null)
        {
            s.source.Play();
        }
        else
        {

            Debug.Log(name + " not found");
            return;
        }
    }
}
