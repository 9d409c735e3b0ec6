using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ExitScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Escape quits from any scene holding this script, as well as the button.
        GetComponent<Button>().onClick.AddListener(QuitGame);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            QuitGame();
        }
    }

    public void QuitGame()
    {
        Application.Quit();
        // Application.Quit does nothing in the editor or some platforms, so leaving fullscreen is
        // the fallback effect.
        Screen.fullScreen = false;  
    }
}
