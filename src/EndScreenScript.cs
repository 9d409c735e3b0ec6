/*
 * Shows the last game's points and the stored high score, saving a new high score when it is
 * beaten. It plays a random win line after one second and, on a new record, an explosion and a
 * random high-score line after three.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class EndScreenScript : MonoBehaviour
{
    public AudioClip[] winDialogSounds;
    public AudioClip[] highscoreDialogSounds;
    public AudioClip highscoreExplosionSound;

    public Text highScoreText;
    public Text pointText;

    // Start is called before the first frame update
    void Start()
    {
        int points = PlayerPrefs.GetInt("points");
        // Missing keys read as 0; e.g. points 900 over a stored 700 saves and shows 900 in both
        // labels.
        int highScore = PlayerPrefs.GetInt("Highscore");

        if (points > highScore)
        {
            Invoke("PlayHighscoreDialogSound", 3.0f);
            highScore = points;
            PlayerPrefs.SetInt("Highscore", highScore);
        }

        pointText.text = points.ToString();
        highScoreText.text = highScore.ToString();

        Invoke("PlayWinDialogSound", 1.0f);
    }

    public void PlayWinDialogSound()
    {
        AudioClip clip = winDialogSounds[Random.Range(0, winDialogSounds.Length)];
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void PlayHighscoreDialogSound()
    {
        AudioClip clip = highscoreDialogSounds[Random.Range(0, highscoreDialogSounds.Length)];

        // Needs a second AudioSource on this object, so the explosion plays apart from the dialog
        // on the first.
        AudioSource highscoreSource = GetComponents<AudioSource>()[1];
        highscoreSource.PlayOneShot(highscoreExplosionSound);

        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
