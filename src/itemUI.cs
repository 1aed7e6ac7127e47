/*
 * Every frame, displays one item's count and writes it into the itemListCount slot of the player
 * inventory chosen by itemID. The inventory reads from this UI value, so code such as
 * fedoraMovement (slot 3) and player_script (slot 8) sees countItem.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class itemUI : MonoBehaviour
{
    public TMP_Text countText;
    public string countString;
    public int countItem;
    public int itemID;
    public inventory playerInventory;





    // Start is called before the first frame update
    void Start()
    {
        // Found by name, so the player object must be called "player".
        playerInventory = GameObject.Find("player").GetComponent<inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        countString = countItem.ToString();
        countText.text = countString;

        // Only IDs 0-9 map to a slot; any other ID logs "No item" every frame and writes nothing.
        switch(itemID)
        {
            case 0:
                playerInventory.itemListCount[0] = countItem;
                break;
            case 1:
                playerInventory.itemListCount[1] = countItem;
                break;
            case 2:
                playerInventory.itemListCount[2] = countItem;
                break;
            case 3:
                playerInventory.itemListCount[3] = countItem;
                break;
            case 4:
                playerInventory.itemListCount[4] = countItem;
                break;
            case 5:
                playerInventory.itemListCount[5] = countItem;
                break;
            case 6:
                playerInventory.itemListCount[6] = countItem;
                break;
            case 7:
                playerInventory.itemListCount[7] = countItem;
                break;
            case 8:
                playerInventory.itemListCount[8] = countItem;
                break;
            case 9:
                playerInventory.itemListCount[9] = countItem;
                break;
            default:
                Debug.Log("No item");
                break;
        }
    }
}
