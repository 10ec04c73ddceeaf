/*
 * Runs one race scene, from setting up the level to showing the result. Awake picks the camera rig
 * and the spawn group for the current level and spawns both cars. Start measures the track length,
 * so it relies on the spawn points Awake has already filled. A ready button and a countdown then
 * hand control to both cars, and Update tracks progress and race time. When a car finishes,
 * LevelComplete freezes both cars and awards earnings. The static fields (instance, cond,
 * levelTime, isNewLevel, rival choice) outlive scene reloads and are read by other scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum GameOverCondition
{
    LEVELCOMPLETE,
    LEVELFAILED,
    TIMEUP
}

public class GameManager : MonoBehaviour {
    #region Variables

    public GameObject helpScreen;

    public GameObject pausepanel;

    public GameObject readyButton;

    public GameObject levelCompleteScreen;

    public GameObject loading;

    public GameObject nextbutton;

    public GameObject KmhMetter;

    public Text timeText;
    public Text gameOverWinnerName;
    public Text gameOverLoserName;
    public Text gameOverperfectShifText;
    public Text gameOverBonusText;
    public Text gameOverText;
    public Text rivalName;
    public Text gameOverRivalName;
    public Text CountDownText;

    public Transform startPoint;
    public LevelInfo[] levelInfo;

    public Slider playerSlider;
    public Slider enemySlider;

    public Button[] gearButton;

    public List<GameObject> cameras = new List<GameObject>();
    public List<Transform> instansiatePoints = new List<Transform>();

    public GameObject[] playercars;
    public GameObject[] enemyCars;
    public GameObject[] levelCamerasParent;

    public Transform[] SpawnPoints;

    public string[] rivalNames;

    /// <summary>
    /// Read by GameOverScript after the GameOver scene loads, so it must be set before that load.
    /// </summary>
    public static GameOverCondition cond;
    

    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public GameObject rival;
    [HideInInspector]
    public float totalDistance;
    [HideInInspector]
    public float distanceDeltaPlayer;
    [HideInInspector]
    public float distanceDeltaEnemy;
    [HideInInspector]
    public float raceTime;
    [HideInInspector]
    public bool isPause;
    [HideInInspector]
    public bool isPlayerWin;
    [HideInInspector]
    public bool isRivalWin;
    [HideInInspector]
    public bool isRaceStarted;
    [HideInInspector]
    public float perfectShift;

    public static float levelTime;

    public static GameManager instance;

    int levelnum;
    Camera mainCamera;
    public static bool  isNewLevel;

    /// <summary>
    /// Static so that a reload without isNewLevel keeps the same rival car and name.
    /// </summary>
    static int rivalCarNumber;
    RCC_Camera cam;
    static string rivalname;

    /// <summary>
    /// Index 0 is the player's controller and index 1 the rival's; the countdown and the results
    /// loop over both.
    /// </summary>
    RCC_CarControllerV3[] carController = new RCC_CarControllerV3[2];
    #endregion


    void Awake()
    {
        instance = this;
        levelnum = LevelSelection.levelnum;
        // Levels share rigs in groups by integer division: levels 1 and 2 use group 0, levels 3 to
        // 5 group 1, and level 12 group 4.
        levelCamerasParent[levelnum / 3].SetActive(true);
        SpawnPoints[levelnum / 3].gameObject.SetActive(true);

        // Each rig needs at least four child cameras; 0 is the main RCC camera, 1 is shown before
        // Ready, 2 is used during the countdown and 3 from the count of 1.
        for (int i = 0; i < 4; i++)
        {
            cameras.Add(levelCamerasParent[levelnum/3].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < 2; i++)
        {
            instansiatePoints.Add(SpawnPoints[levelnum / 3].GetChild(i));

        }
        cam = cameras[0].GetComponent<RCC_Camera>();
        mainCamera = cameras[0].GetComponent<Camera>();
        // levelInfo is indexed from zero while levelnum starts at 1, so level 1 uses levelInfo[0];
        // levelnum must be at least 1 here.
        levelInfo[levelnum - 1].finalPosition.gameObject.SetActive(true);
        InstantiateCars();

    }

    private void Start()
    {
        GoogleAnalytics.instance.LogScreen("Game Play- Level " + LevelSelection.levelnum);
        AdmobScript.Hidee();
        KmhMetter.SetActive(true);
        Time.timeScale = 1;

        // Straight-line distance from the player's spawn to the finish; both sliders divide by it.
        totalDistance = Vector3.Distance(levelInfo[levelnum - 1].finalPosition.position,instansiatePoints[0].position);
        StartCoroutine(StartRaceCoRoutine());
    }


    IEnumerator StartRaceCoRoutine()
    {
       
        yield return new WaitForSeconds(4f);
        readyButton.SetActive(true);
        StopCoroutine(StartRaceCoRoutine()); 
    }

    void Update()
    {

        // Each progress value is measured from that car's own spawn point and scaled by totalDistance
        // for the sliders.
        distanceDeltaPlayer = Vector3.Distance(player.transform.position, instansiatePoints[0].position);
        distanceDeltaEnemy = Vector3.Distance(rival.transform.position, instansiatePoints[1].position);
        playerSlider.value = distanceDeltaPlayer / totalDistance;
        enemySlider.value = distanceDeltaEnemy / totalDistance;

        if (isRaceStarted && !isPause)
        {
            raceTime += Time.deltaTime;
            // Keeps the first four characters of a three-decimal string: 7.25 s becomes "7.250"
            // and then "7.25", and 12.5 s becomes "12.5".
            timeText.text = raceTime.ToString("F3").Substring(0, 4);
        }
       
       

    }
   
    public void ReadyButton()
    {
        readyButton.SetActive(false);
        cameras[2].SetActive(true);
        cameras[1].SetActive(false);

        StartCoroutine(countDownCoroutine());
    }
    void InstantiateCars()
    {
        // A new rival car and name are rolled only when a level is entered from selection or Next;
        // Restart keeps the previous ones.
        if (isNewLevel)
        {
            rivalCarNumber = UnityEngine.Random.Range(0, enemyCars.Length);
            rivalname =  rivalNames[UnityEngine.Random.Range(0,rivalNames.Length)];
            isNewLevel = false;
        }

        rivalName.text = rivalname;

         // vehicleNumber is 1-based, so car 1 spawns playercars[0].
         player = Instantiate(playercars[VehicleSelection.vehicleNumber - 1], instansiatePoints[0].position,
            Quaternion.identity) as GameObject;
         rival = Instantiate(enemyCars[rivalCarNumber],
            instansiatePoints[1].position, Quaternion.identity) as GameObject;

        carController[0] = player.GetComponent<RCC_CarControllerV3>();
        carController[1] = rival.GetComponent<RCC_CarControllerV3>();
     

        // The follow camera is pointed at the spawned player, which is why cam must be fetched in
        // Awake before this call.
        cam.playerCar = player.transform;

        player.transform.rotation = instansiatePoints[0].rotation;
        rival.transform.rotation = instansiatePoints[1].rotation;
    }
    public IEnumerator countDownCoroutine()
    {
        // Each pass waits one second before acting, so "3" appears one second after Ready. "Go"
        // appears at four seconds and control starts about a second later.
        for (int i = 3; i >= 0; i--)
        {
            Debug.Log(i);
            yield return new WaitForSeconds(1f);

            if (i == 0)
            {
                CountDownText.text = "Go";
                mainCamera.enabled = true;
                cameras[1].SetActive(false);
                yield return new WaitForSeconds(1f);
                CountDownText.gameObject.SetActive(false);
                foreach (RCC_CarControllerV3 cc in carController)
                {
                    cc.canControl = true;
                }
                foreach (Button btn in gearButton)
                {
                    btn.interactable = true;
                }
               
                isRaceStarted = true;
                // The rival gets stronger with the level: level 5 adds 500 to its engine torque.
                carController[1].engineTorque += LevelSelection.levelnum * 100;
            }
            else if (i == 1)
            {
                cameras[3].SetActive(true);
                cameras[2].SetActive(false);
                CountDownText.text = string.Empty + i;
            }
            else
            {
                CountDownText.text = string.Empty + i;
            }

        }


    }
    public void TimeControl()
    {
        // TimeSpan prints as "hh:mm:ss": 75 s gives "00:01:15", cut to "1:15"; 45 s gives
        // "00:00:45", cut to "45 Sec".
        TimeSpan timeSpan = TimeSpan.FromSeconds(levelTime);
        if (timeSpan >= TimeSpan.FromSeconds(60.0))

        {
            timeText.text = timeSpan.ToString().Substring(4, 4);
        }
        else
        {
            timeText.text = timeSpan.ToString().Substring(6, 2) + " Sec";
        }

        levelTime -= Time.deltaTime;
       
    }
    void TimeOver()
    {
        // The GameOver scene picks its dialog from this value.
        cond = GameOverCondition.TIMEUP;
        SceneManager.LoadScene("GameOver");
    }

    /// <summary>
    /// Time runs at a fifth of normal speed while ShowResultsCoRoutine() brakes the cars and then
    /// shows the results.
    /// </summary>
    public void LevelComplete()
    {
        Time.timeScale = 0.2f;
        StartCoroutine(ShowResultsCoRoutine());
    }

   IEnumerator ShowResultsCoRoutine()
    {
        // Braking and disabling each controller stops further driving input; the car audio is also
        // silenced.
        foreach (RCC_CarControllerV3 cc in carController)
        {
            cc.brakeInput = 1;
            cc.enabled = false;

            AudioSource[] carAudio = cc.transform.GetComponentsInChildren<AudioSource>();
            for (int i = 0; i < carAudio.Length; i++)
            {
                carAudio[i].enabled = false;
            }
        } 
        // WaitForSeconds uses scaled time, so at the 0.2 time scale set by LevelComplete this
        // lasts about five real seconds.
        yield return new WaitForSeconds(1);
        isRaceStarted = false;
        levelCompleteScreen.SetActive(true);

        foreach (RCC_CarControllerV3 cc in carController)
        {
            // Kinematic bodies stop physics from moving the cars while the results screen is up.
            cc.GetComponent<Rigidbody>().isKinematic = true;
        }
        if (isPlayerWin)
        {
            // Integer Range excludes the upper bound, so the bonus is 80 to 99.
            var gameoverBonus = UnityEngine.Random.Range(80, 100);
            gameOverText.text = "You Win";
            gameOverWinnerName.text = "You";
            gameOverLoserName.text = rivalname;
            // Three perfect shifts and a bonus of 85 give 3 * 10 + 85 = 115 added to the saved
            // earnings.
            var totalPoints = (int) perfectShift * 10 + gameoverBonus;
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + totalPoints);
            gameOverperfectShifText.text = string.Empty + perfectShift * 10;
            gameOverBonusText.text = gameoverBonus.ToString();
            // A new level unlocks only when the player wins their highest unlocked level, and
            // never past 12.
            if (LevelSelection.levelnum == PlayerPrefs.GetInt("UnlockedLevel"))
            {
                if (LevelSelection.levelnum < 12)
                {
                    PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
                }


            }

        }
        else if (isRivalWin)
        {
            gameOverText.text = "You Lose";
            gameOverWinnerName.text = rivalname;
            gameOverLoserName.text = "You";
            gameOverperfectShifText.text = "0";
            gameOverBonusText.text = "0";
            nextbutton.SetActive(false);
        }
        // Level 12 is last, so Next is hidden even after a win.
        if (LevelSelection.levelnum == 12)
        {
            nextbutton.SetActive(false);
        }
        
        StopCoroutine(ShowResultsCoRoutine());
    }


    public void pauseButtonClick()
    {
        isPause = true;
        AudioListener.volume = 0;
        // A zero time scale also makes Time.deltaTime zero, so the race timer stops along with
        // isPause.
        Time.timeScale = 0;
        AddsCalling.PauseAds();
        pausepanel.SetActive(true);
    }

    public void Restart()
    {
        loading.SetActive(true);
        AudioListener.volume = 1;
        Time.timeScale = 1;
        // Reloads by build index without setting isNewLevel, so the same rival returns.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void NextButton()
    {
        AudioListener.volume = 1;
        // Makes the reloaded scene roll a new rival in InstantiateCars.
        isNewLevel = true;
        loading.SetActive(true);

        Time.timeScale = 1;
        // Level 12 is the last, so its Next plays level 12 again.
        if (LevelSelection.levelnum < 12)
        {
            LevelSelection.levelnum++;
        }
        SceneManager.LoadScene("Main");
    }

    public void Resume()
    {
        isPause = false;
        AudioListener.volume = 1;
        // Undoes both the audio mute and the time freeze from pauseButtonClick.
        Time.timeScale = 1;
        pausepanel.SetActive(false);
    }

    public void Menu()
    {
        loading.SetActive(true);
        AudioListener.volume = 1;
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
