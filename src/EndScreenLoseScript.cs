using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class EndScreenLoseScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // "thievesLeft" is reset to 4 at level start and lowered on each capture, so 1 left shows
        // 3/4.
        int thievesCaught = 4 - PlayerPrefs.GetInt("thievesLeft");
        GetComponent<Text>().text = "Du nåede at fange " + thievesCaught + "/4 tyve.";
    }
}
