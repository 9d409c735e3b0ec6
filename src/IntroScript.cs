/*
 * Plays a random intro line one second after start, then a random ambient clip at 80% volume after
 * 15 seconds and every 20 seconds after that, because playRandom schedules itself again.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class IntroScript : MonoBehaviour
{
    public AudioClip[] introDialogSounds;
    private AudioSource auSource;
    public List<AudioClip> randomAudio = new List<AudioClip>();


    void playRandom()
    {
        auSource.PlayOneShot(randomAudio[Random.Range(0, randomAudio.Count)], 0.8f);
        Invoke("playRandom", 20.0f);

    }

    void Start()
    {
        auSource = GetComponent<AudioSource>();
        Invoke("PlayIntroDialog", 1.0f);
        Invoke("playRandom", 15.0f);
    }

    public void PlayIntroDialog()
    {        
        GetComponent<AudioSource>().PlayOneShot(introDialogSounds[Random.Range(0, introDialogSounds.Length)]);
    }
}
