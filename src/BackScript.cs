using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Button))]
public class BackScript : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }

    private void Click()
    {
        // Returns to whatever scene name CreditsScript stored under "lastScene"; that key must be
        // set before this scene is entered.
        SceneManager.LoadScene(PlayerPrefs.GetString("lastScene"));
    }

}
