using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class LevelScript : MonoBehaviour
{
    //the grid for walkable tiles
    public static Tile[,] tiles = new Tile[21, 21];
    //the grid for coins in the level
    public static GameObject[,] coins = new GameObject[21, 21];

    //List of enemies in the level, used to check whether the player has caught them all
    public static List<EnemyScript> enemies = new List<EnemyScript>();


    public static PlayerScript player;

    //Bool die aangibt of de spel klaar is met het laden, en dus inputs kan accepteren
    public static bool isInputReady = false;

    //bliver sat, til at være true når alle enemies i denne level er spawnet
    public static bool hasSpawnedAllEnemies = false;

    //Level: prefabs that are instantiated in this scene
    public GameObject coinPrefab;
    public GameObject enemyPrefab;
    public GameObject robberBluePrefab;
    public GameObject robberGreenPrefab;
    public GameObject robberOrangePrefab;
    public GameObject professorPrefab;
    public GameObject playerPrefab;

    //Level: labeleme som skal opddateres med ny info, så spilleren holder øje med hvordan det gar
    public Text scoreText;

    public static LevelScript level;
    //Level: lines of the level data
    public string[] result;

    //Source til level-data - STREAMING ASSESTS
    public string filePath = string.Empty;

    //values
    private int points;
    public int Points
    {
        get { return points; }
        set
        {
            points = value;
            scoreText.text = points.ToString();
            PlayerPrefs.SetInt("points", points);
        }
    }


    private void Start()
    {
        // The coroutine may finish later, so level is assigned before any file read over "://"
        // completes.
        LoadLevel();

        //global reference
        level = this;

        //Spawn alle vores tyve i denne level
        Invoke("SpawnRobberBlue", 3.0f);
        Invoke("SpawnRobberGreen", 6.0f);
        Invoke("SpawnRobberOrange", 9.0f);
        Invoke("SpawnProfessor", 12.0f);

        // Reset so the lose screen and the win check count this play's thieves only.
        PlayerPrefs.SetInt("thievesLeft", 4);
        enemies.Clear();
        hasSpawnedAllEnemies = false;

        System.GC.Collect();
    }

    private void SpawnProfessor()
    {
        Instantiate(professorPrefab);
        // Only set after the last thief, so the win check in Capture needs all four spawned first.
        hasSpawnedAllEnemies = true;
    }

    private void SpawnRobberBlue()
    {
        Instantiate(robberBluePrefab);
    }

    private void SpawnRobberGreen()
    {
        Instantiate(robberGreenPrefab);
        PlayerScript.inputBlocked = false;
    }

    private void SpawnRobberOrange()
    {
        Instantiate(robberOrangePrefab);
    }

    IEnumerator GetLevelData()
    {
        //Her hentes banens data ind fra en fil
        filePath = Application.streamingAssetsPath + "/level_setup.txt";
        // Platforms whose streaming assets path is a URL must be read through a web request, not
        // File.
        if (filePath.Contains("://") || filePath.Contains(":///"))
        {
            print(filePath);
            WWW www = new WWW(filePath);
            yield return www;
            print(www.text);
            result = www.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.None);
        }
        else { result = File.ReadAllLines(filePath); }

        // The file must have at least 21 lines of 21 characters each, or indexing throws. '0' is a
        // wall; any other character is walkable, and 'c' also places a coin.
        for (int y = 0; y < 21; y++)
        {
            for (int x = 0; x < 21; x++)
            {
                //lav vores level array

                tiles[x, y] = new Tile(x, y, result[y][x] != '0');

                if (result[y][x] == 'c')
                {
                    GameObject coin = Instantiate(coinPrefab);
                    CoinScript coinScript = coin.GetComponent<CoinScript>();

                    //vi sætter pladseringen af coins med denne
                    coinScript.xIndex = x;
                    coinScript.yIndex = y;

                    coin.transform.parent = gameObject.transform.parent;
                    // Same 50-unit spacing as Tile, with y negated so row index grows downward.
                    coin.transform.localPosition = new Vector3(coinScript.xPos, coinScript.yPos, 0);
                    coin.transform.localScale = new Vector3(15, 15, 1);

                    //Her sætter vi coins med deres xy pos i denne levels array med dens pladsering.
                    coins[x, y] = coin;
                }
            }
        }

        // The player is created only after the grid exists, since its Start reads tiles[3, 3].
        LoadCoins();
        LoadPlayer();
        isInputReady = true;
    }

    void LoadLevel()
    {
        StartCoroutine(GetLevelData());
    }

    void LoadPlayer()
    {
        Instantiate(playerPrefab);
    }

    void LoadCoins()
    {
        foreach (GameObject coin in coins)
        {
            if (coin != null)
            {
                coin.GetComponent<CoinScript>().Load();
            }
        }
    }

    /// <summary>
    /// Delays let the capture audio play before the scene changes.
    /// </summary>
    public void InvokeWinGame(float time = 0.0f)
    {
        Invoke("WinGame", time);
    }

    public void InvokeEndGame(float time = 0.0f)
    {
        Invoke("EndGame", time);
    }

    public void EndGame()
    {
        SceneManager.LoadScene("lose_scene");
    }

    public void WinGame()
    {
        SceneManager.LoadScene("win_scene");
    }
}
