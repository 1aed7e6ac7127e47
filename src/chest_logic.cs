/*
 * Moves a chest down at _speed units per second in its own local space and destroys it once it
 * falls below y = -8. A bullet or homingbullet hit stops it and tints it blue for that bullet's
 * freezeDuration, but only while the player's inventory count at index 9 is above zero. After that
 * time freezeTimer restores its colour and movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chest_logic : MonoBehaviour
{
    [SerializeField]
    private float _speed = 2f;
    private bullet_logic bullet;
    private homing_bullet_logic homing_bullet;
    private float frozenTime;
    private bool frozen;
    private inventory inventoryManager;
    private SpriteRenderer sprite;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        inventoryManager = GameObject.Find("player").GetComponent<inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        chestMovement();
    }

    private void chestMovement()
    {
        transform.Translate(Vector3.down * _speed * Time.deltaTime);
        if (transform.position.y < -8f)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "bullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            bullet_logic bullet = other.GetComponent<bullet_logic>();
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            _speed = 0f;
            // Setting frozen blocks the homingbullet check below and any further hits until
            // freezeTimer clears it.
            frozen = true;
            StartCoroutine(freezeTimer());
        }
        if (other.tag == "homingbullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            homing_bullet_logic bullet = other.GetComponent<homing_bullet_logic>();
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            _speed = 0f;
            frozen = true;
            StartCoroutine(freezeTimer());
        }
    }
    IEnumerator freezeTimer()
    {
        yield return new WaitForSeconds(frozenTime);
        sprite.color = new Color(1f, 1f, 1f, 1f);
        // Speed resumes at a fixed 2 rather than at a saved copy of _speed.
        _speed = 2f;
        frozen = false;
    }
}
