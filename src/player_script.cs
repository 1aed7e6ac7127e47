/*
 * Player ship control: each frame it moves, toggles focus, fires, bombs and clamps the position to
 * the play area. Item counts and timings come from the inventory on the same object, and pause
 * state comes from the PauseManager object. Death is reported to respawn_script and exposed to
 * UI_logic through gameOver, lives, bombs, bombsUsed and livesLost. The damaged flag is the shared
 * invulnerability switch: Damage ignores hits while it is set, and both a hit and a bomb set it
 * for 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class player_script : MonoBehaviour
{
    private bool alive = true;
    public Animator Animator;
    public float speed = 15.0f;
    public int lives = 3;
    public bool damaged = false;
    public int bombs = 2;
    public GameObject hitbox;
    public GameObject bombObject;
    [SerializeField]
    private GameObject _bullet;
    
    private powerUpScript _powerupScript;

    private int powerID;
    private bool _bombCanUse = true;
    private bool _bulletCanFire = true;
    private bool _playShootAudio = true;
    private bool _playDeathAudio = true;
    public bool rageMode = false;
    public GameObject homingBullet;
    public AudioSource playerShoot;
    public AudioSource playerDeath;
    public AudioSource playerHit;
    public AudioSource playerBomb;
    public AudioSource powerupCollect;
    private respawn_script _spawnManager;
    private GameObject _bulletContainer;
    public bool gameOver = false;
    [SerializeField]
    private pause_game pauseManager;
    private inventory Inventory;
    public int bombsUsed = 0;
    public int livesLost = 0;
    

    


    // Start is called before the first frame update
    void Start()
    {
        Inventory = gameObject.GetComponent<inventory>();
        pauseManager = GameObject.Find("PauseManager").GetComponent<pause_game>();
        
        
        
        // Fired bullets are parented under the object tagged "container".
        _bulletContainer = GameObject.FindGameObjectWithTag("container");
        
        _spawnManager = GameObject.Find("SpawnManager").GetComponent<respawn_script>();
        if(_spawnManager == null)
        {
            Debug.LogError("No spawn manager");
        }
        // The hitbox marker shows only while focused.
        hitbox.GetComponent<SpriteRenderer>().enabled = false;
        
    }

    // Update is called once per frame
    void Update()
    {
        movement();
        if(Input.GetButtonDown("Fire3"))
        {
            focus();
        }else if(Input.GetButtonUp("Fire3"))
        {
            unfocus();
        }
        fire();   
        bomb();
        
        
        // Clamps x to [-13.5, 6.25] and y to [-7.5, 7.25]; z is reset to 0.
        if(transform.position.y >= 7.25f)
        {
            transform.position = new Vector3(transform.position.x, 7.25f, 0);
        }else if(transform.position.y <= -7.5f)
        {
            transform.position = new Vector3(transform.position.x, -7.5f, 0);
        }

        if(transform.position.x >= 6.25f)
        {
            transform.position = new Vector3(6.25f , transform.position.y, 0);

        }else if(transform.position.x <=-13.5f)
        {
            transform.position = new Vector3(-13.5f, transform.position.y, 0);
        }
        
    }

    /// <summary>
    /// Focus halves speed to 7.5 and shows the hitbox; releasing Fire3 restores speed 15.
    /// </summary>
    void focus()
    {
        speed = 7.5f;
        hitbox.GetComponent<SpriteRenderer>().enabled = true;
    }

    void unfocus()
    {
        speed = 15.0f;
        hitbox.GetComponent<SpriteRenderer>().enabled = false;
    }

    void movement()
    {
        if(alive == true)
        {
            float yInput = Input.GetAxisRaw("Vertical");
            float xInput = Input.GetAxisRaw("Horizontal");
            // Normalized so diagonals are not faster: input (1, 1) becomes (0.71, 0.71), which is
            // about 10.6 units per second on each axis at speed 15.
            Vector3 direction = new Vector3(xInput, yInput, 0).normalized;
            transform.Translate(direction * speed * Time.deltaTime);
        }
    }
    
    void fire()
    {
        // Holding Fire1 shoots once per Inventory.attackspeed seconds through _bulletCanFire; it
        // does nothing while dead or paused.
        if(Input.GetButton("Fire1") && _bulletCanFire == true && alive == true && pauseManager.pause == false)
        {
            Instantiate(_bullet, transform.position, Quaternion.identity).transform.parent = _bulletContainer.transform;
            // Item slot 8 adds homing bullets: one 0.5 units to the left at count 1, and a second
            // on the right at 2 or more.
            if(Inventory.itemListCount[8] > 0)
            {
                Instantiate(homingBullet, transform.position + new Vector3(-0.5f, 0, 0), Quaternion.identity).transform.parent = _bulletContainer.transform;
                if(Inventory.itemListCount[8] > 1)
                {
                    Instantiate(homingBullet, transform.position + new Vector3(0.5f, 0, 0), Quaternion.identity).transform.parent = _bulletContainer.transform;
                }
            }
            
            // The shot sound plays at most once per 0.2 s, whatever the fire rate.
            if(_playShootAudio == true)
            {
                playerShoot.Play();
                _playShootAudio = false;
                StartCoroutine(audioCooldown());
            }
            _bulletCanFire = false;
            StartCoroutine(BulletReloadTimer());
        }
    }

    /// <summary>
    /// Waits the attackspeed read from the inventory when the shot was fired.
    /// </summary>
    IEnumerator BulletReloadTimer()
    {
        yield return new WaitForSeconds(Inventory.attackspeed);
        _bulletCanFire = true;
    }

    IEnumerator audioCooldown()
    {
        yield return new WaitForSeconds(0.2f);
        _playShootAudio = true;
    }

    void bomb()
    {
        // A bomb needs stock, a living player, an unpaused game and the 3 s cooldown to be over.
        // It also sets damaged, which grants 3 s of invulnerability.
        if(Input.GetButton("Fire2") && _bombCanUse == true && alive == true && bombs > 0 && pauseManager.pause == false)
        {
            bombs--;
            bombsUsed++;
            damaged = true;
            _bombCanUse = false;
            Instantiate(bombObject, transform.position, Quaternion.identity);
            playerBomb.Play();
            StartCoroutine(bombCooldown());
        }
    }

    IEnumerator bombCooldown()
    {
        yield return new WaitForSeconds(3.0f);
        damaged = false;
        _bombCanUse = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "powerup")
        {
            _powerupScript = other.GetComponent<powerUpScript>();
            powerID = _powerupScript._powerUpID;
            powerupCollect.Play();
            // Power-up ID 0 adds a life and ID 1 adds a bomb, each capped at 5; other IDs only
            // log. The power-up is destroyed in every case.
            switch(powerID)
            {
                case 0:
                    if(lives >= 5)
                    {
                        lives = 5;
                    } else
                    {
                        lives++;
                    }
                    
                    break;
                case 1:
                    if(bombs >= 5)
                    {
                        bombs = 5;
                    } else
                    {
                        bombs++;
                    }
                    
                    break;
                default:
                    Debug.Log("No power ID associated with the powerup");
                    break;
            }
            Destroy(other.gameObject);
        }
        
    

    }
    /// <summary>
    /// Costs one life unless invulnerable or dead. Losing the last life starts the death sequence;
    /// otherwise the player gets 3 s of invulnerability and may enter rage mode.
    /// </summary>
    public void Damage()
    {
        if(!damaged && alive)
        {
            lives--;
            livesLost++;
            if(lives < 1)
            {
                // On death the animation starts, movement, firing and bombing stop through alive,
                // and the death sound plays once. respawn_script is told at once; after 1 s the
                // game pauses, gameOver is set and the player object is destroyed.
                Animator.SetBool("death", true);
                alive = false;
                if(_playDeathAudio == true)
                {
                    playerDeath.Play();
                    _playDeathAudio = false;
                }
                StartCoroutine(deathAnimTimer());
                _spawnManager.OnPlayerDeath();
            }
            else
            {
                damaged = true;

                if(damaged)
                {
                    Animator.SetBool("damage2", true);
                    playerHit.Play();
                    StartCoroutine(damageAnimTimer());
                }
                // Rage mode needs an inventory rage duration above 2 s and lasts that many
                // seconds.
                if(Inventory.rageduration > 2.0f)
                {
                    rageMode = true;
                    StartCoroutine(rageTimer());
                }
            }
        }

        
        
        
    }

    IEnumerator damageAnimTimer()
    {
        yield return new WaitForSeconds(3f);
        Animator.SetBool("damage2", false);
        damaged = false;
    }

    /// <summary>
    /// gameOver is set only here, one second after the last life is lost, so UI_logic shows the
    /// game-over screen at that point.
    /// </summary>
    IEnumerator deathAnimTimer()
    {
        yield return new WaitForSeconds(1f);
        pauseManager.paused();
        gameOver = true;
        Destroy(this.gameObject);
        
        
    }

    IEnumerator rageTimer()
    {
        yield return new WaitForSeconds(Inventory.rageduration);
        rageMode = false;
    }
}
