using UnityEngine;

/* Attched to End Point 
 * Functions 
 * Detects when a player or rival gets Level Complete
 * LevelComplete is in Game Manager */
public class RaceFinishController : MonoBehaviour
{


    /// <summary>
    /// Tags are read from the parent of the touching collider. The trigger disables itself on first
    /// entry, so the first car to arrive decides the result.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.parent.tag == "Player")
        {
            GameManager.instance.isPlayerWin = true;
        }
        else if (other.transform.parent.tag == "Rival")
        {
            GameManager.instance.isRivalWin = true;
        }
        GetComponent<Collider>().enabled = false;
        GameManager.instance.LevelComplete();
    }
}
