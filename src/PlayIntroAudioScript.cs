/*
 * Plays a start clip, then one random intro line, then a loop clip; each switch waits for the
 * length of the clip before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayIntroAudioScript : MonoBehaviour
{
    public AudioClip startClip;
    public AudioClip loopClip;

    public AudioClip[] introDialogClips;

    // Start is called before the first frame update
    void Start()
    {
        // Looping is on for every clip, so the final loop clip repeats; earlier clips are replaced
        // once their length has elapsed.
        GetComponent<AudioSource>().loop = true;
        StartCoroutine(playIntroSound());
    }

    IEnumerator playIntroSound()
    {
        AudioSource auSource = GetComponent<AudioSource>();

        auSource.clip = startClip;
        auSource.Play();
        yield return new WaitForSeconds(startClip.length);

        AudioClip introDialogClip = introDialogClips[Random.Range(0, introDialogClips.Length)];
        auSource.clip = introDialogClip;
        auSource.Play();
        yield return new WaitForSeconds(introDialogClip.length);

        auSource.clip = loopClip;
        auSource.Play();
    }
}
