/*
 * Destroys the object it is attached to five seconds after that object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class deleter : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(deleteObject());
    }

    void Update()
    {
        
    }

    IEnumerator deleteObject()
    {
        yield return new WaitForSeconds(5f);
        Destroy(this.gameObject);
    }

}
