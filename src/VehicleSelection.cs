using UnityEngine;
using UnityEngine.UI;
/* Attched to Vehicle selction panel
 * Gets the Selected Vehicle
 * Mange Vehicle Functions*/
public class VehicleSelection : MonoBehaviour {
    /// <summary>
    /// Main MEnu Panel reference
    /// </summary>
    public GameObject mainMenuPanel;

    public GameObject levelSelectionPanel;

    public GameObject buyButton;
    public GameObject lockedDialog;
    public GameObject locked;

    public ReflectionProbe refl;

    public Text earningText;
    public Text priceText;

    public Text carNameText;

    public GameObject[] specs;
    public GameObject[] cars;
    /// <summary>
    /// Array has All Vehicle Prices
    /// </summary>
    public int[] carPrices;
    public string[] carNames;

    /// <summary>
    /// Current Vehicle player has selected
    /// </summary>
    public static int vehicleNumber ;

    void Start()
    {
        AddsCalling.SmartBanner();
        GoogleAnalytics.instance.LogScreen("Vehicle Selection");
    }
    /// <summary>
    /// Each time the panel opens, the selection and the car shown reset to car 1. Car 1 is marked
    /// owned on first run, so a playable car always exists.
    /// </summary>
    void OnEnable()
    {
        refl.RenderProbe();
        vehicleNumber=1;
        
        if (PlayerPrefs.GetInt("Vehicle1") == 0)
        {
            PlayerPrefs.SetInt("Vehicle1",1);
        }
        SetLocks();
        SetSpecs(vehicleNumber);
    }
    /// <summary>
    /// Checks if Vehicles are bought otherwise sets locks
    /// </summary>
    void SetLocks()
    {
        earningText.text = string.Empty + PlayerPrefs.GetInt("TotalEarning");
        // Ownership is stored per car under "Vehicle" plus its 1-based number, where 1 means
        // owned.
        if (PlayerPrefs.GetInt("Vehicle" + vehicleNumber) == 1)
        {
            buyButton.SetActive(false);
            locked.SetActive(false);
            priceText.text = "Owned";
        }
        else
        {
            buyButton.SetActive(true);
            locked.SetActive(true);
            // carPrices is zero-based, so car 2's price is carPrices[1].
            priceText.text = carPrices[vehicleNumber-1].ToString();
        }
    }

    /// <summary>
    /// Sets the 360 view of Vehicle the player has selected
    /// </summary>
    /// <param name="index"></param>
    void SetSpecs(int index)
    {
        // cars and specs need the same length. All are hidden, then only the selected car and its
        // specs are shown.
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(false);
            specs[i].SetActive(false);
        }
        specs[vehicleNumber - 1].SetActive(true);
        cars[vehicleNumber-1].SetActive(true);
        carNameText.text = carNames[vehicleNumber - 1];
    }
    /// <summary>
    /// Call for Vehicle Selection Button Fuction
    /// </summary>
    /// <param name="VN"></param>
    public void VehicleSelctionButtonClick(int VN)
    {
        vehicleNumber = VN;
        SetLocks();
        SetSpecs(VN);
        refl.RenderProbe();
      
      
    }
    /// <summary>
    /// Call for BuyButton Function
    /// </summary>
    public void BuyButton()
    {
        // A purchase needs an unowned car and enough earnings. With 500 earned, a 300 car leaves
        // 200. When earnings are short, only the display refreshes.
        if (PlayerPrefs.GetInt("Vehicle" + vehicleNumber) == 0)
        {
            if (PlayerPrefs.GetInt("TotalEarning") >= carPrices[vehicleNumber - 1])
            {
                buyButton.SetActive(false);
                PlayerPrefs.SetInt("Vehicle" + vehicleNumber, 1);
                PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - carPrices[vehicleNumber - 1]);
                earningText.text = string.Empty + PlayerPrefs.GetInt("TotalEarning");
            }
            
        }
        SetLocks();
    }

    public void NextButton()
    {
        // Only an owned car can move on to level selection.
        if(PlayerPrefs.GetInt("Vehicle" + vehicleNumber) == 1)
        {
            levelSelectionPanel.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("Please Buy the Vehicle");
        }
       
    }

    public void BackButton()
    {
        // Reloads the active scene instead of switching panels.
        Application.LoadLevel(Application.loadedLevel);
    }
}
