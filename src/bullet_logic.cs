/*
 * Moves a bullet upward at _speed units per second and recomputes its damage each frame from the
 * base value, the inventory bullet bonus and the player's rage mode. The parent object is removed
 * past y 7.5 or after five seconds, and the bullet itself once its health reaches zero. Health and
 * freeze duration are copied from the inventory only at Start, so later item changes do not reach
 * bullets already in flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bullet_logic : MonoBehaviour
{
    public float baseDamage;
    public float totalDamage;

    [SerializeField]
    GameObject parentObject;

    inventory inventoryManager;

    player_script player;

    public float bulletHealth;

    public float freezeDuration;

    void Start()
    {
        player = GameObject.Find("player").GetComponent<player_script>();
        inventoryManager = GameObject.Find("player").GetComponent<inventory>();
        bulletHealth = inventoryManager.bullethealth;
        freezeDuration = inventoryManager.freezeduration;
        StartCoroutine(deleter());
    }


    [SerializeField]
    private float _speed =8.0f;
    void Update()
    {
        transform.Translate(Vector3.up * _speed * Time.deltaTime);

        if (transform.position.y >= 7.5)
        {
            Destroy(parentObject);
        }
        if(player.rageMode == true)
        {
            // Rage mode adds 20 percent: base 1 with a 0.3 bonus gives 1.3, or 1.56 in rage.
            totalDamage = (baseDamage + inventoryManager.bulletdamage) + ((baseDamage + inventoryManager.bulletdamage)*0.20f);
        }
        else
        {
            totalDamage = (baseDamage + inventoryManager.bulletdamage);
        }
        if (Input.GetKey("x"))
        {
            Debug.Log(totalDamage);
        }
        if(bulletHealth <= 0)
        {
            Destroy(gameObject);
        }

    }

    IEnumerator deleter()
    {
        yield return new WaitForSeconds(5f);
        Destroy(parentObject);
    }

}
