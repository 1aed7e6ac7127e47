/*
 * Moves an enemy in a circle around the rotater transform, or straight left in world space once
 * its 5-second despawn timer ends or when rotater is unset, and destroys it past x = -15. On the
 * first Update it spawns one bullet pattern as a child, so the pattern travels with it. A bullet
 * or homingbullet hit freezes it for that bullet's freezeDuration, but only while the player's
 * inventory count at index 9 is above zero. The freeze zeroes both speeds and tints it blue, and
 * freezeTimer restores them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Laughing2 : MonoBehaviour
{
    [SerializeField]
    private float _speed = 18f;
    [SerializeField]
    private GameObject _bulletPattern;
    private bool despawn;
    /// <summary>
    /// Degrees per second around rotater. At 150 a full circle takes 2.4 s, so it makes about two
    /// turns before despawn.
    /// </summary>
    private float orbitSpeed = 150f;
    public Transform rotater;
    private bool _patternSpawned;
    private bullet_logic bullet;
    private homing_bullet_logic homing_bullet;
    private float frozenTime;
    private bool frozen;
    private float unfrozenSpeed;
    private inventory inventoryManager;
    private SpriteRenderer sprite;
    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        // Requires an object named "player" that carries an inventory component. If Find returns
        // null, the GetComponent call throws.
        inventoryManager = GameObject.Find("player").GetComponent<inventory>();
        StartCoroutine(despawnTimer());    
    }

    // Update is called once per frame
    void Update()
    {
        OrbitAround();
        spawnPattern();
    }

    private void OrbitAround()
    {
        if(rotater != null && despawn == false)
        {
            transform.RotateAround(rotater.transform.position, Vector3.forward, orbitSpeed * Time.deltaTime);
        }
        else
        {
            // Space.World keeps this path horizontal even though RotateAround has also turned the
            // object.
            transform.Translate(Vector3.left * _speed * Time.deltaTime, Space.World);
        }
        if(transform.position.x <= -15f)
        {
            Destroy(gameObject);
        }
    }
    private void spawnPattern()
    {
        if (!_patternSpawned)
        {
            GameObject pattern = Instantiate(_bulletPattern, transform.position, Quaternion.identity);
            pattern.transform.parent = gameObject.transform;
            _patternSpawned = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The !frozen check stops a second hit from overwriting unfrozenSpeed with the already
        // zeroed speed.
        if (other.tag == "bullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            bullet_logic bullet = other.GetComponent<bullet_logic>();
            frozen = true;
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            unfrozenSpeed = _speed;
            _speed = 0f;
            orbitSpeed = 0f;
            StartCoroutine(freezeTimer());
        }

        if (other.tag == "homingbullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            homing_bullet_logic bullet = other.GetComponent<homing_bullet_logic>();
            frozen = true;
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            unfrozenSpeed = _speed;
            _speed = 0f;
            orbitSpeed = 0f;
            StartCoroutine(freezeTimer());
        }
    }
    IEnumerator freezeTimer()
    {
        yield return new WaitForSeconds(frozenTime);
        sprite.color = new Color(1f, 1f, 1f, 1f);
        _speed = unfrozenSpeed;
        // Orbit speed comes back as the constant 150, not as a saved value.
        orbitSpeed = 150f;
        frozen = false;
    }
    IEnumerator despawnTimer()
    {
        yield return new WaitForSeconds(5f);
        despawn = true;
    }
}
