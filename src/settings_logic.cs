/*
 * A settings menu that loads saved volume, quality and fullscreen values from PlayerPrefs into its
 * controls and builds the resolution list from the screen's supported modes. Each handler applies
 * its change and saves it; keys that were never saved read as 0.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class settings_logic : MonoBehaviour
{
    [SerializeField]
    private TMP_Dropdown resDropdown;
    [SerializeField]
    private Slider volumeSlider;
    [SerializeField]
    private TMP_Dropdown graphicDropdown;
    [SerializeField]
    private Toggle fullScreenToggle;

    public AudioMixer audioMixer;
    public TMP_Dropdown resolutionDropdown;
    private Resolution[] resolutions;
    private pause_game pauseManager;





    // Start is called before the first frame update
    void Start()
    {
        pauseManager = GameObject.Find("PauseManager").GetComponent<pause_game>();
        volumeSlider.value = PlayerPrefs.GetFloat("musicVolume");
        graphicDropdown.value = PlayerPrefs.GetInt("Quality");
        bool state = false;
        if(PlayerPrefs.GetInt("IsOn") == 1)
        {
            state = true;
        }else
        {
            state = false;
        }
        fullScreenToggle.isOn = state;

        resolutions = Screen.resolutions;
        resolutionDropdown.ClearOptions();
        List<string> options = new List<string>();
        int currentResolutionIndex = 0;
        // Options are added in the same order as resolutions, so a dropdown index maps straight to
        // SetResolution. Several modes can share a size at different refresh rates, and the last
        // matching one is selected.
        for(int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);
            if(resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }
        resolutionDropdown.AddOptions(options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();
    }

    public void SetResolution(int resolutionIndex)
    {
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public void SetVolume(float volume)
    {
        // Converts the linear slider value to decibels: 1 gives 0 dB, 0.5 about -6 dB, 0.1 gives
        // -20 dB, and 0 gives negative infinity.
        audioMixer.SetFloat("Volume", Mathf.Log10(volume) * 20.0f);
        PlayerPrefs.SetFloat("musicVolume", volumeSlider.value);
    
        
    }

    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
        PlayerPrefs.SetInt("Quality", graphicDropdown.value);
    }

    public void SetFullscreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
        // The toggle's state is saved as 1 or 0 under "IsOn", which Start reads back.
        if(fullScreenToggle.isOn == true)
        {
            PlayerPrefs.SetInt("IsOn", 1);
        }else
        {
            PlayerPrefs.SetInt("IsOn", 0);
        }
    }

    public void MainMenu()
    {
            
        // LoadScene takes effect on the next frame, so the unpause still reaches the current
        // PauseManager.
        SceneManager.LoadScene(0);
        pauseManager.unpaused();
    }

    public void Unpause()
    {
        if(pauseManager.pause == true)
        {
            pauseManager.unpaused();
        }
    }

    


    
}
