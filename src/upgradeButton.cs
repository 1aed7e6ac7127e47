/*
 * Runs a shop popup that pauses the game and locks options when it starts. Buy spends score to add
 * one of the item to the inventory: it raises the count of a slot that already holds the same ID
 * or fills an empty slot with a new prefab. saveItem replaces any wishlist object with a new one.
 * Both can end in cancel, which hides the no-money panel, unpauses, unlocks options, plays the
 * close sound and then destroys the popup and the minibomb object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class upgradeButton : MonoBehaviour
{
    inventory inventory;
    public GameObject itemPrefab;
    private itemUI itemUI;

    [SerializeField]
    private GameObject noMoneyPanel;

    [SerializeField]
    private GameObject inventoryFullPanel;

    private bool noMoneyPanelActive;

    private bool inventoryFull;

    [SerializeField]
    private bool thisIsWishlistPopup;

    public GameObject wishlist;

    private savedItem wishlistLogic;

    public  GameObject wishListPopup;

    public wishlistChecker wishlistManager;

    public AudioSource close;
    

    
    // Id of the item to be added into inventory
    [SerializeField]
    private int itemID;

    // Cost of the item to be added into inventory
    [SerializeField]
    private int itemCost;

    

    private UI_logic uiManager;

    private pause_game pauseManager;

    private GameObject minibomb;

    // Start is called before the first frame update
    public void Start()
    {
        // Scene objects are found by name or tag, so each must exist when the popup starts or the
        // GetComponent call throws.
        wishlistManager = GameObject.Find("wishlistChecker").GetComponent<wishlistChecker>();
        minibomb = GameObject.FindGameObjectWithTag("minibomb");
        inventory = GameObject.FindGameObjectWithTag("player").GetComponent<inventory>();
        uiManager = GameObject.Find("UI Manager").GetComponent<UI_logic>();
        pauseManager = GameObject.Find("PauseManager").GetComponent<pause_game>();
        // Only cancel undoes this pause, so every way of leaving the popup has to reach it.
        pauseManager.paused();
        pauseManager.optionsLock = true;
        
    }

    // on buying the item specified for this ui
    public void Buy()
    {  
        if(uiManager._numberScore >= itemCost)
        {
            // Slots are scanned in order, and the first slot that is empty or holds the same ID
            // takes the item; for example, if slot 0 holds another ID and slot 1 is empty, the
            // item goes into slot 1.
            for(int i = 0; i < inventory.slots.Length; i++)
            {
                if(inventory.isFull[i])
                {
                    itemUI = inventory.slots[i].GetComponentInChildren<itemUI>();
                    
                    if(itemUI.itemID == itemID)
                    {
                        itemUI.countItem += 1;
                        break;
                    }
                    else if (itemUI.itemID != itemID && i == 8)
                    {
                        Debug.Log("Inventory full");
                        inventoryFullPanel.SetActive(true);
                        inventoryFull = true;
                        break;
                    }
                    else
                        continue;
                }
                else
                {
                    inventory.isFull[i] = true;
                    itemPrefab = Instantiate(itemPrefab, inventory.slots[i].transform, false);
                    itemUI = itemPrefab.GetComponentInChildren<itemUI>();
                    itemUI.countItem += 1;
                    break;
                }
            }
            // When the inventory is full, no score is taken and the popup stays open.
            if(!inventoryFull)
            {
                // A purchase made from the wishlist popup also destroys the tagged wishlist object
                // and clears the shared flag.
                if(thisIsWishlistPopup)
                {
                    Destroy(GameObject.FindGameObjectWithTag("wishlist"));
                    wishlistManager.itemWishlisted = false;
                }
                //check & destroy the item from wishlist if thisIsWishlistPopup
                uiManager._numberScore -= itemCost;
                cancel();
            }
        }
        else
        {
            noMoneyPanel.SetActive(true);
            noMoneyPanelActive = true;
        }
        
    }

    public void saveItem()
    {
        // Only one wishlist object is kept, so an existing one is destroyed before the new one is
        // made.
        if(wishlistManager.itemWishlisted)
        Destroy(GameObject.FindGameObjectWithTag("wishlist"));
        
        GameObject newWishlist = Instantiate(wishlist, Vector3.zero, Quaternion.identity);
        wishlistLogic = newWishlist.GetComponent<savedItem>();
        // The new wishlist object is given this popup reference to keep.
        wishlistLogic.savedPopup = wishListPopup;
        wishlistManager.itemWishlisted = true;
        cancel();
    }

    // on pressing cancel button
    public void cancel()
    {
        
        // The panel is hidden only if Buy showed it.
        if(noMoneyPanelActive)
        {            
            noMoneyPanelActive = false;
            noMoneyPanel.SetActive(false);
        }
        // The coroutine waits 0.05 seconds, then destroys the minibomb object and this popup.
        StartCoroutine(minibombDeleter());
        pauseManager.unpaused();
        pauseManager.optionsLock = false;
        close.Play();
    }

    IEnumerator minibombDeleter()
    {
        yield return new WaitForSeconds(0.05f);
        Destroy(minibomb);
        Destroy(gameObject);
    }
}
