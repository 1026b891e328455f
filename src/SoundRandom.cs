/*
 * On start plays one random clip (the integer range excludes clips.Length) at a random pitch from
 * 0.7 to 1.2.
 */
using UnityEngine;

public class SoundRandom : MonoBehaviour
{
    public AudioSource audio;

    public AudioClip[] clips;

    void Start()
    {
        audio.clip = clips[Random.Range(0, clips.Length)];
        audio.pitch = Random.Range(0.7f, 1.2f);
        audio.Play();
    }

}
