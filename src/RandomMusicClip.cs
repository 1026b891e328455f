/*
 * On Awake, plays one clip picked at random from the assigned list through the assigned
 * AudioSource.
 */
using System;
using UnityEngine;

public class RandomMusicClip : MonoBehaviour
{
    [SerializeField] private AudioSource audioS;
    [SerializeField] private AudioClip[] audioClips;

    private void Awake()
    {
        audioS.clip = audioClips[UnityEngine.Random.Range(0, audioClips.Length)];
        audioS.Play();
    }
}
