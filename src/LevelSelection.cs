/*
 * Drives the level selection panel. Each time it is enabled it reads the unlocked count and
 * enables that many level buttons. A click stores the chosen level in the static levelnum, which
 * the race scene reads, and sets isNewLevel so a new rival is rolled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/* Add to Level Selection Panel
 * Checks for unlocked levels and Loads scenes */
public class LevelSelection : MonoBehaviour
{

    public Button[] levelButttons;

    public GameObject loading;

    public GameObject vehicleSelectionPanel;

    public static int levelnum;

    int unLockedlevels;

    void Start()
    {
        
        GoogleAnalytics.instance.LogScreen("Level Selection");
    }
    void OnEnable()
    {
        // A zero means the key has never been saved, so level 1 is always playable.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel",1);
        }
        
        unLockedlevels = PlayerPrefs.GetInt("UnlockedLevel");
        SetLocks();
    }
    /// <summary>
    /// Set Locks if level is not unlocked 
    /// </summary>
    void SetLocks()
    {
        
        // Buttons only become interactable here and are never turned off, so locked buttons depend
        // on their initial state. An unlocked count of 3 enables buttons 0 to 2.
        for (int i = 0; i < unLockedlevels; i++)
        {
           
            levelButttons[i].interactable = true;
        }
    }
    /// <summary>
    /// Atteched to All LevelButtons 
    /// </summary>
    /// <param name="Levelnum"></param>
    public void ButtonClick(int Levelnum)
    {
        AddsCalling.LevelSelected();
        GameManager.isNewLevel = true;
        // Level numbers start at 1, and levelnum is stored even when the level is locked and no
        // scene loads.
        levelnum = Levelnum;
        if (levelnum <= unLockedlevels)
        {
            loading.SetActive(true);
            SceneManager.LoadScene("main");
        }
        else
        {
            Debug.Log("Plaease Play the Privious level");
        }
    }

    public void BackButtonClick()
    {
        vehicleSelectionPanel.SetActive(true);
        gameObject.SetActive(false);
    }
}
