/*
 * Runs a boss that starts by removing any bomb-tagged object and stays invincible for 2 s. It
 * descends for _initialMovementTimer seconds, then stops and spawns its first bullet pattern. Each
 * frame enemyPhases reads enemy_parameters.health, and crossing 180 and then 100 each starts a
 * phase change. A change destroys the current pattern, nudges the boss and makes it invincible
 * while phaseChange waits 3 s, advances phases and spawns the next pattern. Freezing zeroes _speed
 * for the hitting bullet's freezeDuration.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class devilAI : MonoBehaviour
{
    [SerializeField]
    private float _speed = 6f;
    [SerializeField]
    private float _initialMovementTimer = 1f;
    [SerializeField]
    private GameObject[] _bulletPattern;
    private GameObject pattern;
    private bool _patternSpawned;
    private bool _moveDown = true;
    private bool _moveLeft;
    private bool _moveRight;
    private enemy_parameters parameters;
    /// <summary>
    /// Index into _bulletPattern. It starts at 0 and rises by one per completed phase change, so
    /// the array needs at least three entries.
    /// </summary>
    private int phases;
    [SerializeField]
    private bool phaseChanged;
    private bullet_logic bullet;
    private homing_bullet_logic homing_bullet;
    private GameObject bomb;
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
        parameters = gameObject.GetComponent<enemy_parameters>();
        bomb = GameObject.FindGameObjectWithTag("bomb");
        if (bomb != null)
        {
            Destroy(bomb);
        }
        if (parameters != null)
        {
            parameters.invincible = true;
            StartCoroutine(initialInvincibility());
        }
    }

    IEnumerator initialInvincibility()
    {
        yield return new WaitForSeconds(2f);
        parameters.invincible = false;
    }
    // Update is called once per frame
    void Update()
    {
        move();
        smileyAI();
        enemyPhases();
    }

    private void smileyAI()
    {
        _initialMovementTimer -= Time.deltaTime;
        // _patternSpawned makes this fire only once. Later patterns come from phaseChange instead.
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
        if (_moveLeft)
        {
            transform.Translate(Vector3.left * _speed * Time.deltaTime);
        }
        if (_moveRight)
        {
            transform.Translate(Vector3.right * _speed * Time.deltaTime);
        }

    }
    private void spawnPattern()
    {
        pattern = Instantiate(_bulletPattern[phases], transform.position, Quaternion.identity);
        pattern.transform.parent = gameObject.transform;
        _patternSpawned = true;
    }

    private void enemyPhases()
    {
        // Example: health falling to 170 takes this branch once and sets phaseChanged. A drop from
        // above 180 straight to 100 or below takes neither branch, because the second one needs
        // phaseChanged already set.
        if (parameters.health <= 180f && parameters.health > 100f && !phaseChanged)
        {
            phaseChanged = true;
            StartCoroutine(phaseChangeMove());
            // Destroying the child pattern stops it firing during the 3-second transition.
            Destroy(pattern);
            parameters.invincible = true;
            StartCoroutine(phaseChange());

        }
        if (parameters.health <= 100f && phaseChanged)
        {
            phaseChanged = false;
            StartCoroutine(phaseChangeMove());
            Destroy(pattern);
            parameters.invincible = true;
            StartCoroutine(phaseChange());

        }
    }
    IEnumerator phaseChange()
    {
        bomb = GameObject.FindGameObjectWithTag("bomb");
        if (bomb != null)
        {
            Destroy(bomb);
        }
        yield return new WaitForSeconds(3f);
        parameters.invincible = false;
        phases++;
        spawnPattern();
    }
    IEnumerator phaseChangeMove()
    {
        // phaseChanged is set before this coroutine starts. So the first change slides the boss
        // left for 0.5 s, and the second slides it right and down for 0.2 s.
        if (phaseChanged == true)
        {
            _moveLeft = true;
            yield return new WaitForSeconds(.5f);
            _moveLeft = false;
        }
        else if (phaseChanged == false)
        {
            _moveRight = true;
            _moveDown = true;
            yield return new WaitForSeconds(.2f);
            _moveRight = false;
            _moveDown = false;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "bullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            bullet_logic bullet = other.GetComponent<bullet_logic>();
            frozen = true;
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            // Saving the current speed lets freezeTimer give back whatever speed was in use.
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
