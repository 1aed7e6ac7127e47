using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class prefsLoader : MonoBehaviour
{
    [SerializeField]
    private Slider volumeSlider;
    [SerializeField]
    private TMP_Dropdown graphicDropdown;
    
    // Start is called before the first frame update
    void Start()
    {
        // Keys missing on a first run read back as 0, so the volume slider starts at 0 and quality
        // at index 0.
        volumeSlider.value = PlayerPrefs.GetFloat("musicVolume");
        graphicDropdown.value = PlayerPrefs.GetInt("Quality");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
