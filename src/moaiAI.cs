/*
 * Runs a boss through four health-triggered phase changes, at 375, 275, 200 and 125. Each change
 * removes the current pattern and makes the boss invincible while phaseChange waits 3 s, then
 * raises phases and spawns _bulletPattern[phases]. Meanwhile phaseChangeMove picks a movement
 * script from the phases value it sees: repeated dives toward the player, glides to two fixed
 * points, then random jumps marked by a warning object. Update's move and these coroutines share
 * the move flags and _speed, so several can steer at once. Start clears any bomb-tagged object and
 * grants 2 s of invincibility.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moaiAI : MonoBehaviour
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
    private bool _moveUp;
    private enemy_parameters parameters;
    private GameObject bomb;
    [SerializeField]
    private int phases;
    [SerializeField]
    private bool phaseChanged;
    private bullet_logic bullet;
    private homing_bullet_logic homing_bullet;
    private GameObject player;
    private SpriteRenderer sprite;
    [SerializeField]
    private GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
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
        if (_moveUp)
        {
            transform.Translate(Vector3.up * _speed * Time.deltaTime);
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
        // Each branch needs the opposite phaseChanged value from the branch before it, which
        // orders them: 375, then 275, then 200, then 125.
        if (parameters.health <= 375f && parameters.health > 275f && !phaseChanged)
        {
            phaseChanged = true;
            StartCoroutine(phaseChangeMove());
            Destroy(pattern);
            parameters.invincible = true;
            StartCoroutine(phaseChange());

        }
        if (parameters.health <= 275f && parameters.health > 200f && phaseChanged)
        {
            phaseChanged = false;
            StartCoroutine(phaseChangeMove());
            Destroy(pattern);
            parameters.invincible = true;
            StartCoroutine(phaseChange());

        }

        if (parameters.health <= 200f && parameters.health > 125f && !phaseChanged)
        {
            phaseChanged = true;
            StartCoroutine(phaseChangeMove());
            Destroy(pattern);
            parameters.invincible = true;
            StartCoroutine(phaseChange());

        }
        if (parameters.health <= 125f && phaseChanged)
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
        // phases still holds the count from before this change, because phaseChange increments it
        // only after 3 s. So the first change runs case 0, the second case 1, and so on, provided
        // the previous wait has ended.
        switch (phases)
        {
            case 0:
                _moveUp = true;
                yield return new WaitForSeconds(.3f);
                _moveUp = false;
                // Yielding a nested enumerator runs it to completion inside this coroutine before
                // break.
                yield return phaseOneMovement();
                break;
            case 1:
                // Clears flags that a phase-one cycle finishing its last iteration may still leave
                // set.
                _moveUp = false;
                _moveDown = false;
                _moveRight = false;
                _moveLeft = false;
                yield return phaseTwoMovement();
                break;
            case 2:
                yield return phaseThreeMovement();
                break;
            case 3:
                yield return phaseFourMovement();
                break;
            case 4:
                break;
        }
    }
    IEnumerator phaseOneMovement()
    {
        // Health is checked only at the top of each cycle, so the current 2-second cycle still
        // finishes after health drops to 275.
        while (parameters.health > 275f)
        {
            // At 20 units per second the half-second dive covers about 10 units, and so does the
            // rise.
            _speed = 20f;
            yield return new WaitForSeconds(1f);
            _moveDown = true;
            GameObject _pattern = Instantiate(_bulletPattern[5], transform.position, Quaternion.identity);
            _pattern.transform.parent = gameObject.transform;
            yield return new WaitForSeconds(.5f);
            GameObject _pattern2 = Instantiate(_bulletPattern[6], transform.position, Quaternion.identity);
            _pattern2.transform.parent = gameObject.transform;
            _moveDown = false;
            _moveUp = true;
            // Steers sideways toward the player's x while rising. This requires an object tagged
            // "player".
            if(GameObject.FindGameObjectWithTag("player").transform.position.x >= transform.position.x)
            {
                _moveRight = true;
            }
            else
            {
                _moveLeft = true;
            }
            yield return new WaitForSeconds(.5f);
            _moveUp = false;
            _moveRight = false;
            _moveLeft = false;
        }

    }
    IEnumerator phaseTwoMovement()
    {
        _speed = 6f;
        Vector3 targetPosition = new Vector3(-3.25f, 5f, 0f);
        while (Vector3.Distance(transform.position, targetPosition) > 0.01f)
        {
            // Lerp with t = _speed × deltaTime moves a fraction of the remaining distance each
            // frame. At 60 fps t is 0.1, so from 5 units away it reaches the 0.01 threshold after
            // about 59 frames, roughly one second.
            transform.position = Vector3.Lerp(transform.position, targetPosition, _speed * Time.deltaTime);
            yield return null;
        }
        _moveRight = false;
        _moveLeft = false;
    }
    IEnumerator phaseThreeMovement()
    {
        _speed = 6f;
        Vector3 targetPosition = new Vector3(-1.25f, 4f, 0f);
        while (Vector3.Distance(transform.position, targetPosition) > 0.01f)
        {
            transform.position = Vector3.Lerp(transform.position, targetPosition, _speed * Time.deltaTime);
            yield return null;
        }

    }
    IEnumerator phaseFourMovement()
    {
        while (parameters.health > 0f)
        {
            float yPosition;
            float xPosition;
            // Float Random.Range includes both ends, so targets fall within x -10 to 5 and y -6 to
            // 6.
            xPosition = Random.Range(-10f, 5f);
            yPosition = Random.Range(-6f, 6f);

            Vector3 targetPosition = new Vector3(xPosition, yPosition, 0f);
            GameObject warningIndicator = Instantiate(target, targetPosition, Quaternion.identity);
            yield return new WaitForSeconds(1f);

            // The 2-second cap ends the approach even if the boss never gets within 0.1 units.
            float timer = 2f;
            while (Vector3.Distance(transform.position, targetPosition) > 0.1f && timer > 0f)
            {
                timer -= Time.deltaTime;
                transform.position = Vector3.Lerp(transform.position, targetPosition, _speed * Time.deltaTime);
                yield return null;
            }

            Destroy(warningIndicator);
            yield return new WaitForSeconds(1f);
            GameObject _pattern = Instantiate(_bulletPattern[7], transform.position, Quaternion.identity);
            _pattern.transform.parent = gameObject.transform;
            // Each cycle lasts between about 7 and 9 s: a 1 s warning, up to 2 s of travel, a 1 s
            // pause, and 5 s after the attack.
            yield return new WaitForSeconds(5f);

        }
    }
}
