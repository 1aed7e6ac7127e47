/*
 * Opens the saved-item popup when itemPopup is called, unless an object tagged "wishlistPopup" is
 * already present or the game is paused. As long as the prefab carries that tag, repeated calls do
 * not stack popups.
 */
using UnityEngine;

public class savedItem : MonoBehaviour
{
    public GameObject savedPopup;
    private GameObject openPopup;
    private pause_game pauseManager;
    // Start is called before the first frame update
    public void Start()
    {
        pauseManager = GameObject.Find("PauseManager").GetComponent<pause_game>();
    }

    

    public void itemPopup()
    {
        
        openPopup = GameObject.FindGameObjectWithTag("wishlistPopup");
        if(openPopup == null && pauseManager.pause == false)
        {
            {
            Instantiate(savedPopup, Vector3.zero, Quaternion.identity);
            }
        }
        
        
    }
}
