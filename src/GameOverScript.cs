/*
 * Shows the end-of-level dialog chosen by GameManager.cond, which must be set before this scene
 * loads. Both failure conditions share LevelFailed and differ only in the dialog passed in. A
 * completed level shows the remaining time and a random earning, and it unlocks the next level
 * when this one was the highest unlocked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/* Used for LevelComplete Screen
 * Shows the EArning, Pop up based on GameOverCondition
 *  */
public class GameOverScript : MonoBehaviour {

    public GameObject levelCompleteDialog;

    public GameObject levelFailedDialog;

    public GameObject TimesUpDialog;

    public Text timeText;
  
    public Text earningText;




    void Start()
    {

        switch (GameManager.cond)
        {
            case GameOverCondition.LEVELCOMPLETE:
                LevelCompleted();
                break;
            case GameOverCondition.LEVELFAILED:
                LevelFailed(levelFailedDialog);
                break;
            case GameOverCondition.TIMEUP:
                LevelFailed(TimesUpDialog);
                break;

        }
        
    }

    void LevelCompleted()
    {
        // The cast drops the fraction: 42.8 seconds shows as "42 SEC".
        timeText.text = ((int) GameManager.levelTime).ToString() + " SEC";
        // Shows a value from 70 to 99; it is only displayed and not added to the saved earnings.
        earningText.text = UnityEngine.Random.Range(70, 100).ToString();

        levelCompleteDialog.SetActive(true);
        if (PlayerPrefs.GetInt("UnlockedLevel") == LevelSelection.levelnum)
        {
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
        }
        if (LevelSelection.levelnum < 7)
        {
            // For levels 1 to 6, the first grandchild of the dialog is switched on as well.
            levelCompleteDialog.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
    }

    void LevelFailed(GameObject dialog)
    {
        dialog.SetActive(true);
    }
    public void NextButton()
    {
        // Unlike GameManager.NextButton, this has no upper limit on the level number.
        LevelSelection.levelnum++;
        SceneManager.LoadScene("Main");
    }
	public void Restart()
	{
        SceneManager.LoadScene("Main");
	}
	public void Menu()
	{
        SceneManager.LoadScene("MainMenu");
	}


	
}
