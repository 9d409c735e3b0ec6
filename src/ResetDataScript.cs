/*
 * Clears every saved PlayerPrefs value, including the high score, when started.
 */
using UnityEngine;

public class ResetDataScript : MonoBehaviour
{
    void Start()
    {
        PlayerPrefs.DeleteAll();
    }
}
