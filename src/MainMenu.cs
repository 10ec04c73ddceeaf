/*
 * Handles the main menu panel. Start resets the time scale and shows the in-house panel. Play
 * shows the loading screen and, after one second, switches to vehicle selection. Escape opens the
 * exit dialog, whose Yes button quits the app.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/* Used in MainMenu  
 * Functions
 * Nagivates throug Buttons
 * Loads Levels
 * Add Links*/
public class MainMenu : MonoBehaviour
{


    public GameObject vehicleSelction;

    public GameObject mainMenuPanel;

    public GameObject exitDialog;

    public GameObject Loading;

    public GameObject InHouse;

    void Start()
    {
        Time.timeScale = 1;
        AdmobScript.Hidee();
        GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
        InHouse.SetActive(true);

    }

    /// <summary>
    /// Loads Vehicle Selection panel
    /// </summary>
    public void playButtonClick()
    {
        Loading.SetActive(true);
        InHouse.SetActive(false);
        // The method is found by its name string, so renaming ADD breaks this delayed call.
        Invoke("ADD",1);
    }

    void ADD()
    {
        AddsCalling.PlayPress();
        mainMenuPanel.SetActive(false);
        vehicleSelction.SetActive(true);
    }


    /// <summary>
    /// More Game button
    /// </summary>
    public void linkClick()
    {
     // Shows an ad and then opens the developer's store page.
     UnityAdsHelper.ShowAd();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitDialog.SetActive(true);
        }
    }
    public void exitDialogYesButton()
    {
        Application.Quit();
    }
}
