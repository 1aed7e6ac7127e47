using System;
using UnityEngine;
using TMPro;

/// <summary>
/// Each wheel step moves Time.timeScale by 0.1. It is raised only while below 1.0 and lowered only
/// while at least 0.2. fixedDeltaTime follows the scale, so at 0.5 the step is 0.01 scaled seconds,
/// still 50 physics steps per real second.
/// </summary>
public class AdjustTimeScale : MonoBehaviour
{
    TextMeshProUGUI textMesh;
    void Start()
    {
        //get TextMesh component so it can display time scale text
        textMesh = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        //on scrolling mouse wheel up
        if(Input.GetAxis("Mouse ScrollWheel") > 0.0f )
        {
            //this snippet is fn of simulation speed
            if(Time.timeScale < 1.0f)
                Time.timeScale += 0.1f;
            //for smoothness of physically based simulation
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            //add to timer text, time scale rounded to two decimal places
            if(textMesh != null)
                textMesh.text = "Time Scale : " + Math.Round(Time.timeScale, 2);
        }

        //on scrolling mouse wheel down
        else if(Input.GetAxis("Mouse ScrollWheel") < 0.0f)
        {
            //this snippet is fn of simulation speed
            if(Time.timeScale >= 0.2f)
                Time.timeScale -= 0.1f;
            //for smoothness of physically based simulation
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            //add to timer text, time scale rounded to two decimal places
            if(textMesh != null)
                textMesh.text = "Time Scale : " + Math.Round(Time.timeScale, 2);
        }
        
        
    }

    void OnApplicationQuit()
    {
        //on quitting application,
        //set time scale and fixed delta time of application to its default values
        Time.timeScale = 1.0f;
        // 0.02 is Unity's default fixed step and the same base Update scales.
        Time.fixedDeltaTime = 0.02f;
    }
}
