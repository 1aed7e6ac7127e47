using UnityEngine;
using TMPro;
/// <summary>
/// Shows the shield respawn countdown, rounded to whole seconds.
/// </summary>
public class fedoraCooldown : MonoBehaviour
{
    private fedoraMovement fedora;
    public TMP_Text countText;
    public string countString;
    public float counter;
    // Start is called before the first frame update
    void Start()
    {
        fedora = GameObject.Find("Fedora").GetComponent<fedoraMovement>();
        
    }

    // Update is called once per frame
    void Update()
    {
        counter = fedora.fedoraTimer;
        // With "N0", 19.6 shows as "20" and 0.4 shows as "0".
        countString = counter.ToString("N0");
        countText.text = countString;
    }
}
