using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/* Attched to Game Manager Game Object
 * Functions
 * Get the Player Vehicle from Game Manager
 * Sets all the Controller variables of Player Vehicle to Controller
 * Show Shift messages  */
public class GearController : MonoBehaviour
{
    public RCC_CarControllerV3 carController;


    GameManager gameManager;

    float lateShiftTime;

    public Text shiftText;
    public Text shiftResultText;

    bool isPlayerAssigned;
    bool isgearShifted;
    bool isWrecked;  // for if player over rev too many time it will detected

    /// <summary>
    /// Update does nothing until this coroutine has read the player's controller two seconds later.
    /// </summary>
    private void Awake()
    {
        lateShiftTime = 0;
        gameManager = GetComponent<GameManager>();
        StartCoroutine(GetPlayerCoRoutine());
    }

    /// <summary>
    /// Get Player controller 
    /// </summary>
    /// <returns></returns>
    IEnumerator GetPlayerCoRoutine()
    {
        yield return new WaitForSeconds(2);
       
            carController = gameManager.player.transform.GetComponent<RCC_CarControllerV3>();
            isPlayerAssigned = true;
        StopCoroutine(GetPlayerCoRoutine());
    }

    private void Update()
    {
        if (!isPlayerAssigned)
        {
            return;
        }

        // "Shift Now" shows while RPM is between 80 and 400 below the limit and the gear index is
        // under 5. With a max of 7000, that means 6601 to 6919 RPM.
        if (carController.maxEngineRPM - carController.engineRPM < 400 &&
            carController.maxEngineRPM - carController.engineRPM > 80 && !isWrecked)
        {
            if (carController.currentGear < 5)
            {
                ShiftText("Shift Now");
            }
            
        }
        else if(!isWrecked)
        {
            ShiftText(string.Empty);
        }
        // Time over max RPM adds up while the car runs and is cleared only by a shift. A total of
        // 2.5 s wrecks the car and ends the race as a rival win.
        if (carController.engineRPM > carController.maxEngineRPM && carController.enabled)
        {
            lateShiftTime += Time.deltaTime;
            if (lateShiftTime >= 2.5f)
            {
                ShiftText("Wrecked");
                isWrecked = true;
                GameManager.instance.isRivalWin = true;
                GameManager.instance.LevelComplete();
                carController.canControl = false;
            }

        }
    }

    void ShiftText(string str)
    {
        shiftText.gameObject.SetActive(true);
        shiftText.text = str;
        isgearShifted = false;
    }
    /// <summary>
    /// The result text appears only when a gear actually changed. The flag is cleared either way.
    /// </summary>
    void ShiftResultTextShow(string str)
    {
        if (isgearShifted)
        {
            shiftResultText.gameObject.SetActive(true);
            shiftResultText.text = str;
        }
       
        isgearShifted = false;
    }
    IEnumerator HideShiftResultCoRoutine()
    {
        yield return new WaitForSeconds(1f);
        shiftResultText.text = string.Empty;
        shiftResultText.gameObject.SetActive(false);
        StopCoroutine(HideShiftResultCoRoutine());
    }
    /// <summary>
    /// UI button function
    /// </summary>
    /// <param name="value"></param>
    public void ShifGear(int value)
    {
        if (isWrecked)
        {
            return;
        }
        // A positive value shifts up by that amount from below the top gear. A negative value
        // shifts down by one, never below gear 0.
        if (value > 0)
        {
            if (carController.currentGear < carController.totalGears - 1)
            {
                isgearShifted = true;
                carController.currentGear += value;

            }

        }
        else if (value < 0)
        {
            if (carController.currentGear > 0)
            {
                isgearShifted = true;
                carController.currentGear--;

            }

        }
        // Rating uses the RPM left below max: over 300 is early, 21 to 300 is perfect and adds to
        // the bonus, and the rest is late. With a max of 7000, 6800 RPM is perfect and 6500 is
        // early. The rating runs even if the gear did not change.
        var difference = carController.maxEngineRPM - carController.engineRPM;

        if (difference > 300)
        {
            
            ShiftResultTextShow("Early Shift");
        }
        else if (difference <= 300 && carController.engineRPM < carController.maxEngineRPM && difference > 20)
        {
            GameManager.instance.perfectShift++;
            ShiftResultTextShow("Perfect Shift");
        }
        else
        {
            ShiftResultTextShow("Late Shift");
        }

        lateShiftTime = 0;
        Debug.Log("cuurent Gear" + carController.currentGear);

        StartCoroutine(HideShiftResultCoRoutine());

    }


}
