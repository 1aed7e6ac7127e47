/*
 * Spawns a bullet 0.75 units above this object and, after 0.2 seconds, swaps it for a
 * triple-bullet prefab at the bullet's current position. The triple bullet is parented under the
 * scene container, and this object destroys itself after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bulletSplitScript : MonoBehaviour
{
    [SerializeField]
    GameObject _bullet;
    [SerializeField]
    GameObject _tripleBullet;
    [SerializeField]
    GameObject _bulletContainer;

    void Start()
    {
        // The serialized container is overwritten by the first object tagged container, so the
        // scene must hold one.
        _bulletContainer = GameObject.FindGameObjectWithTag("container");
        StartCoroutine(BulletSplit());
        StartCoroutine(deleter());
    }

    void Update()
    {
        
    }

    IEnumerator BulletSplit()
    {
        GameObject bullet = Instantiate(_bullet, this.transform.position + new Vector3(0, 0.75f, 0), Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        // Unity's null comparison is also true for a bullet destroyed during the wait, and then no
        // triple bullet is made.
        if(bullet != null)
        {
            GameObject tripleBullet = Instantiate(_tripleBullet, bullet.transform.position,Quaternion.identity);
            tripleBullet.transform.parent = _bulletContainer.transform;
            Destroy(bullet);
        }
    }

    IEnumerator deleter()
    {
        yield return new WaitForSeconds(5f);
        Destroy(this.gameObject);
    }
}
