/*
 * Tracks one enemy's health, takes damage from player bullets, homing bullets and bombs, and on
 * death adds score, drops loot and removes the enemy. Start finds the player's inventory and the
 * UI score holder, and scales the payout once by the inventory's money bonus, so 10 with a bonus
 * of 0.5 becomes 15. Update copies health into the child health bar every frame. The trigger
 * handlers subtract damage while health is above zero, and they call death only when a hit lands
 * with health already at or below zero. death sets killed, hides the sprite, branches on the enemy
 * ID for effects and drops, then destroys the object 0.1 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy_parameters : MonoBehaviour
{
  [SerializeField]
  public float maxHealth;
  [SerializeField]
  public float health;
    [SerializeField]
  private int _enemyID;
  private bullet_logic bullet;
  private homing_bullet_logic homingBullet;
  private bomb_logic bomb;
  [SerializeField]
  private float moneyGiven;
  [SerializeField]
  private health_manager healthBar; // character health bar
  public bool invincible = false; // determines if enemy is hit with weapon or not
  [SerializeField]
  private UI_logic _uiManager; // Grabbed the Player UI script

  [SerializeField]
  private GameObject _bombUp;

  [SerializeField]
  private GameObject _lifeUp;
  [SerializeField]
  private int _randomPower;
  /// <summary>
  /// Loot prefabs indexed by the drop rolls: 0 to 5 are common, 6, 7 and 9 are uncommon, and 8 is
  /// legendary, so the array needs at least ten entries.
  /// </summary>
  public GameObject[] items;
  public inventory inventoryManager;
  [SerializeField]
  private GameObject _explosionObject; // reference to explosion
  [SerializeField]
  private GameObject _enemyDeathAnim; // reference to enemy death animation
  public AudioSource _hitAudio; // reference to audiosource
  public AudioSource _deathAudio; // reference to audiosource
  private player_script player;
  /// <summary>
  /// Set by death so that hits arriving during the 0.1 second wait before destruction do not run
  /// death a second time.
  /// </summary>
  private bool killed = false;
  private SpriteRenderer sprite;

    /// <summary>
    /// Cleared when a bomb deals damage and set again 0.1 seconds later by bombDamageCooldown,
    /// which limits bomb damage to one hit per 0.1 seconds of overlap.
    /// </summary>
    private bool bombCanDamage = true;



  // Initialize and set variables
  private void Start()
  {
    // grabbing player script
    player = GameObject.Find("player").GetComponent<player_script>();
    // The inventory sits on the player object and is read later for the money bonus, the hit flash
    // and the kill counter.
    inventoryManager = player.GetComponent<inventory>();

    _uiManager = GameObject.Find("UI Manager").GetComponent<UI_logic>();
    if (_uiManager == null)
    {
      Debug.LogError("No UI Manager");
    }

    // get money buff from inventory
    moneyGiven += moneyGiven * inventoryManager.increasemoney;

    healthBar = GetComponentInChildren<health_manager>();
    sprite = GetComponent<SpriteRenderer>();





  }

  private void Update()
  {

    if (healthBar != null)
    {
      // Runs every frame, so the bar follows health changes without the damage code touching it;
      // an enemy with no child bar skips this step.
      healthBar.UpdateHealthBar(health, maxHealth);
    }

  }


  private void OnTriggerEnter2D(Collider2D other)
  {
    /////////////////////////////// BULLET ///////////////////////////
    if (other.tag == "bullet" && invincible == false)
    {
      // Collider1 (this.gameObject) is colliding with collider 2(other.gameObject)
      bullet_logic temp = other.GetComponent<bullet_logic>();
      // A bullet reduces health only while health is above zero; once health is at or below zero,
      // the next bullet to arrive triggers death instead of dealing damage.
      if (health > 0)
      {
        if (temp != null)
        {
          // Each hit costs the bullet one point of its bulletHealth.
          temp.bulletHealth = temp.bulletHealth - 1;
          health = health - temp.totalDamage;
          _hitAudio.Play(); // play hit audio

        }

        // The red flash is skipped once the player holds at least one of item 9.
        if ( inventoryManager.itemListCount[9] < 1 )  { StartCoroutine(hitColor()); }

      }
      else if (health <= 0 && killed == false)
      {
        death();

      }

    }

    /////////////////////////////// HOMING BULLET ///////////////////////////
    if (other.tag == "homingbullet" && invincible == false)
    {
      // Same rules as the plain bullet branch, but damage is read from the homing bullet script.
      homing_bullet_logic temp = other.GetComponent<homing_bullet_logic>();

      if (health > 0)
      {
        if (temp != null)
        {
          temp.bulletHealth = temp.bulletHealth - 1;
          health = health - temp.totalDamage;
          _hitAudio.Play(); // play hit audio
        }

        if(inventoryManager.itemListCount[9] < 1) { StartCoroutine(hitColor()); }

      }
      else if (health <= 0 && killed == false)
      {
        death();
      }
    }




  }

  // BOMB DAMAGE
  private void OnTriggerStay2D(Collider2D other)
  {

    // Bombs are checked on every frame of overlap rather than only on entry, so a bomb resting on
    // the enemy keeps hurting it.
    if (other.tag == "bomb" && invincible == false)
    {
      if (health > 0)
      {


        bomb_logic temp = other.GetComponent<bomb_logic>();

        // The cooldown flag turns continuous overlap into one hit per 0.1 seconds; a bomb
        // overlapping for 0.35 seconds hits about four times, at 0, 0.1, 0.2 and 0.3.
        if (temp != null && bombCanDamage == true)
        {
            bombCanDamage = false;
          health = health - temp.totalDamage;
          _hitAudio.Play(); // play hit audio
            StartCoroutine(bombDamageCooldown());
            if (inventoryManager.itemListCount[9] < 1) { StartCoroutine(hitColor()); }

                    }

      }
      else if (health <= 0 && killed == false && bombCanDamage == true)
      {
        // Death from a bomb also waits until the damage cooldown has cleared.
        death();
      }

    }


  }

    IEnumerator bombDamageCooldown()
    {
        yield return new WaitForSeconds(0.1f);
        bombCanDamage = true;


    }

    IEnumerator hitColor()
  {
    // Tints the sprite full red for 0.1 seconds, then sets it to white rather than to any earlier
    // color.
    sprite.color = new Color(1, 0f, 0f, 1);
    yield return new WaitForSeconds(0.1f);
    sprite.color = new Color(1, 1, 1, 1);
  }

  void death()
  {

    killed = true;
    // Hiding the sprite makes the enemy vanish at once, while the object itself lasts 0.1 seconds
    // more until deleter destroys it.
    sprite.enabled = false;


    // ID 0 explodes and rolls a power-up, 1 plays the death animation, 2 rolls an item, and 3
    // rolls an item, drops a life-up below itself and plays the death animation. Each known ID
    // adds the scaled money to the score; an unknown ID only logs and adds no score.
    switch (_enemyID)
    {
      case 0:
        Instantiate(_explosionObject, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        _uiManager._numberScore += moneyGiven;
        _deathAudio.Play();
        GetNewRandomPower();
        break;
      case 1:
        _uiManager._numberScore += moneyGiven;
        Instantiate(_enemyDeathAnim, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        _deathAudio.Play();
        break;
      case 2:
        _uiManager._numberScore += moneyGiven;
        rolledItem();
        _deathAudio.Play();
        break;
      case 3:
        _uiManager._numberScore += moneyGiven;
        rolledItem();
        Instantiate(_lifeUp, transform.position + new Vector3(0, -1, 0), Quaternion.identity);
        Instantiate(_enemyDeathAnim, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        _deathAudio.Play();
        break;
      default:
        Debug.Log("No enemy corresponding to enemyID");
        break;
    }
    // Kills are counted only while the player owns item 7.
    if (inventoryManager.itemListCount[7] > 0 )
    {
      inventoryManager.enemieskilled = inventoryManager.enemieskilled + 1;
    }


    StartCoroutine(deleter());
  }


  IEnumerator deleter()
  {
    yield return new WaitForSeconds(0.1f);
    Destroy(this.gameObject);
  }


  void GetNewRandomPower()
  {

    // Integer Range excludes the upper bound, so this yields 0 to 9: a life-up one time in ten and
    // a bomb-up otherwise.
    _randomPower = UnityEngine.Random.Range(0, 10);


    switch (_randomPower)
    {
      case 0:
        Instantiate(_lifeUp, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 1:
      case 2:
      case 3:
      case 4:
      case 5:
      case 6:
      case 7:
      case 8:
      case 9:
        Instantiate(_bombUp, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      default:
        Debug.Log("_randomPower does not match numerical value");
        break;
    }
  }

  void rolledItem()
  {
    // Values run from 0 to 20: 15 in 21 give a common item, 5 in 21 an uncommon item and 1 in 21
    // the legendary item.
    int random = UnityEngine.Random.Range(0, 21);

    switch(random)
    {
      case 0:
      case 1:
      case 2:
      case 3:
      case 4:
      case 5:
      case 6:
      case 7:
      case 8:
      case 9:
      case 10:
      case 11:
      case 12:
      case 13:
      case 14:
        randomCommon();
        break;
      case 15:
      case 16:
      case 17:
      case 18:
      case 19:
        randomUncommon();
        break;
      case 20:
        randomLegendary();
        break;
      default:
        Debug.Log("No item");
        break;
    }
  }

  void randomCommon()
  {
    int randomLoot = UnityEngine.Random.Range(0, 6);
    switch (randomLoot)
    {
      case 0:
        Instantiate(items[0], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 1:
        Instantiate(items[1], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 2:
        Instantiate(items[2], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 3:
        Instantiate(items[3], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 4:
        Instantiate(items[4], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 5:
        Instantiate(items[5], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      default:
        Debug.Log("No item");
        break;
    }
  }

  void randomUncommon()
  {
    // The three outcomes map to items 6, 7 and 9, because index 8 is the legendary drop.
    int randomLoot = UnityEngine.Random.Range(0, 3);
    switch (randomLoot)
    {
      case 0:
        Instantiate(items[6], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 1:
        Instantiate(items[7], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      case 2:
        Instantiate(items[9], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        break;
      default:
        Debug.Log("No item");
        break;
    }
  }

  void randomLegendary()
  {
    // Range(0, 1) on integers can only return 0, so the legendary roll always drops items[8].
    int randomLoot = UnityEngine.Random.Range(0, 1);
    if (randomLoot == 0)
    {
      Instantiate(items[8], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
    }
    else { Debug.Log("No item"); }
  }

}
