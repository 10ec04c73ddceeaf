using UnityEngine;

/* Attached to a Gameobject for hiding the KmHMetter in MainMenu
 * KmH Mentter is appears in level */
public class Here : MonoBehaviour {
    /// <summary>
    /// KM H Metter Reference
    /// </summary>
    public GameObject KmhMetter;

    /// <summary>
    /// Hides the speed meter outside races and requests the banner and game-over ads.
    /// </summary>
    void Start()
    {
        KmhMetter.SetActive(false);
        // For Admob
        AddsCalling.SmartBanner();
        AddsCalling.GameOver();

    }

}
