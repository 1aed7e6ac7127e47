using UnityEngine;

public class savedItem : MonoBehaviour
{
    public GameObject savedPopup;
    private GameObject savedPopup2;
    private pause_game pauseManager;
    // Start is called before the first frame update
    public void Start()
    {
        pauseManager = GameObject.Find("PauseManager").GetComponent<pause_game>();
    }

    

    /// <summary>
    /// Shows the saved popup only when none tagged wishlistPopup is up and the game is not paused,
    /// which prevents stacking.
    /// </summary>
    public void itemPopup()
    {
        
        savedPopup2 = GameObject.FindGameObjectWithTag("wishlistPopup");
        if(savedPopup2 == null && pauseManager.pause == false)
        {
            {
            Instantiate(savedPopup, Vector3.zero, Quaternion.identity);
            }
        }
        
        
    }
}
