using UnityEngine;
using TMPro;

public class scytheDamageCount : MonoBehaviour
{
    public inventory playerInventory;
    public TMP_Text countText;
    public string countString;
    public float countDamage;
    // Start is called before the first frame update
    void Start()
    {
        playerInventory = GameObject.Find("player").GetComponent<inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        countDamage = playerInventory.siphoneddamage;
        countString = countDamage.ToString();
        countText.text = countString;
    }
}
