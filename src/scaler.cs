using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shrinks the object by 1 on each axis every 0.01 s until 0.1 s have passed, so about ten steps or
/// fewer at low frame rates.
/// </summary>
public class scaler : MonoBehaviour
{
    private bool scaleOn = true;
    private float scaleTimer = 0.01f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(scale());
        StartCoroutine(scaleTime());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator scale()
    {
        while(scaleOn == true)
        {
            // Can push the scale to zero or negative when the starting scale is small.
            transform.localScale -= new Vector3(1.0f, 1.0f, 1.0f);
            yield return new WaitForSeconds(scaleTimer);
        }
    }

    IEnumerator scaleTime()
    {
        yield return new WaitForSeconds(0.1f);
        scaleOn = false;
    }
}
