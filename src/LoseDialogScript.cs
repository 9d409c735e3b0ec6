/*
 * Plays one randomly chosen lose line through the object's AudioSource one second after the scene
 * starts.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LoseDialogScript : MonoBehaviour
{
    public AudioClip[] loseDialogSounds;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("PlayLoseDialogSound", 1.0f);
    }

    void PlayLoseDialogSound() 
    {
        AudioClip clip = loseDialogSounds[Random.Range(0, loseDialogSounds.Length)];
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
