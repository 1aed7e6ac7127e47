/*
 * Moves an enemy back and forth horizontally in local space, turning left at x = 6.25 and right at
 * x = -13.25. It spawns one child bullet pattern on the first Update. After 10 s despawnTimer sets
 * despawn, which stops the turn at the left edge, so the enemy keeps going left and is destroyed
 * at x = -15. Bullet hits freeze it, and freezeTimer brings it back at a fixed speed of 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class laughingAI : MonoBehaviour
{
    [SerializeField]
    private float _speed = 3f;
    [SerializeField]
    private bool moveLeft;
    private bool despawn;
    [SerializeField]
    private GameObject _bulletPattern;
    private bool _patternSpawned;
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
        StartCoroutine(despawnTimer());

    }

    // Update is called once per frame
    void Update()
    {
        move();
        spawnPattern();
    }
    private void move()
    {
        if (moveLeft == true)
        {
            transform.Translate(Vector3.left * _speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector3.right * _speed * Time.deltaTime);
        }
        // Example after despawn: moving right, it still turns at 6.25, then passes -13.25 without
        // turning and is removed at -15.
        if (transform.position.x >= 6.25f)
        {
            moveLeft = true;

        }
        else if (transform.position.x <= -13.25 && despawn == false)
        {
            moveLeft = false;
        }
        // Before despawn, the turn at -13.25 keeps the enemy from ever reaching this point.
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
        if (other.tag == "bullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            bullet_logic bullet = other.GetComponent<bullet_logic>();
            frozen = true;
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            // No speed is saved here because freezeTimer always resumes at 3.
            _speed = 0f;
            StartCoroutine(freezeTimer());
        }

        if (other.tag == "homingbullet" && inventoryManager.itemListCount[9] > 0 && !frozen)
        {
            homing_bullet_logic bullet = other.GetComponent<homing_bullet_logic>();
            frozen = true;
            frozenTime = bullet.freezeDuration;
            sprite.color = new Color(0f, 0f, 1f, 1f);
            _speed = 0f;
            StartCoroutine(freezeTimer());
        }
    }
    IEnumerator freezeTimer()
    {
        yield return new WaitForSeconds(frozenTime);
        sprite.color = new Color(1f, 1f, 1f, 1f);
        _speed = 3f;
        frozen = false;
    }
    IEnumerator despawnTimer()
    {
        yield return new WaitForSeconds(10f);
        despawn = true;
    }
}
