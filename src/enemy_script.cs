/*
 * Runs a simple enemy that descends at _speed for _initialMovementTimer seconds, then stops and
 * spawns a child bullet pattern. After 2 s it resumes descending at speed 1 until it passes below
 * y = -8 and is destroyed. smileyAI, spawnPattern and smileyMove hand control along in that order,
 * sharing _moveDown and _speed. Bullet hits freeze it, and unfrozenSpeed keeps the speed that
 * freezeTimer puts back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy_script : MonoBehaviour
{
    [SerializeField]
    private float _speed = 3f;
    [SerializeField]
    private float _initialMovementTimer = 1f;
    [SerializeField]
    private GameObject _bulletPattern;
    private bool _patternSpawned;
    private bool _moveDown = true;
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
        inventoryManager = GameObject.Find("player").GetComponent<inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        move();
        smileyAI();
    }
    private void smileyAI()
    {
        _initialMovementTimer -= Time.deltaTime;
        // With the defaults the enemy moves about 3 units down in the first second before this
        // fires. _patternSpawned keeps it from firing again once _moveDown turns back on.
        if (_initialMovementTimer <= 0f && _moveDown && !_patternSpawned)
        {
            spawnPattern();
            _moveDown = false;
        }
    }
    private void move()
    {
        if (_moveDown)
        {
            transform.Translate(Vector3.down * _speed * Time.deltaTime);
        }
        // The destroy check runs every frame, but only a descending enemy can reach it.
        if (transform.position.y < -8f)
        {
            Destroy(gameObject);
        }
    }

    private void spawnPattern()
    {
        GameObject pattern = Instantiate(_bulletPattern, transform.position, Quaternion.identity);
        pattern.transform.parent = gameObject.transform;
        // smileyMove starts here, so its 2-second pause is timed from the pattern spawn.
        StartCoroutine(smileyMove());
        _patternSpawned = true;
    }
    IEnumerator smileyMove()
    {
        yield return new WaitForSeconds(2f);
        // A frozen face keeps still; freezeTimer gives it this speed when the freeze ends.
        unfrozenSpeed = 1f;
        if (!frozen)
        {
            _speed = 1f;
        }
        _moveDown = true;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "bullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            bullet_logic bullet = other.GetComponent<bullet_logic>();
            frozen = true;
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            // Stored so freezeTimer can restore the speed the enemy had before the hit.
            unfrozenSpeed = _speed;
            _speed = 0f;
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
            StartCoroutine(freezeTimer());
        }
    }
    IEnumerator freezeTimer()
    {
        yield return new WaitForSeconds(frozenTime);
        sprite.color = new Color(1f, 1f, 1f, 1f);
        _speed = unfrozenSpeed;
        frozen = false;
    }
}
