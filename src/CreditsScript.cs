/*
 * Records the active scene under lastScene, which BackScript reloads, then opens the credits
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsScript : MonoBehaviour
{
    public void Click()
    {
        PlayerPrefs.SetString("lastScene", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("credits_scene");
    }
}
