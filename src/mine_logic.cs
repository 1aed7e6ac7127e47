/*
 * Drives a mine that falls and spins, and destroys it below y -8. While the player holds item 9, a
 * plain or homing bullet that hits the mine freezes it: speed and spin drop to zero and the sprite
 * turns blue. freezeTimer restores the motion after the hitting bullet's freezeDuration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mine_logic : MonoBehaviour
{
    [SerializeField]
    private float _speed = 5f;
    [SerializeField]
    private float _rotateSpeed = 100f;

  private float xPosition;
  private Vector3 spawnPosition;

  private bullet_logic bullet;
  private homing_bullet_logic homing_bullet;

  private float frozenTime;
  /// <summary>
  /// While this is set, further hits are ignored, so a frozen mine's timer is neither restarted nor
  /// stacked.
  /// </summary>
  private bool frozen = false;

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
    mineMovement();
  }


  void mineMovement()
  {

    // The mine falls in world space, so its spin does not bend its path.
    transform.Translate(Vector3.down * _speed * Time.deltaTime, Space.World );
    transform.Rotate(Vector3.forward, _rotateSpeed * Time.deltaTime, Space.Self);

    if ( transform.position.y < -8)
    {
      Destroy(this.gameObject);
    }
  }


  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.tag == "bullet" && inventoryManager.itemListCount[9] > 0 && frozen == false ) 
    { 
      bullet_logic temp = other.GetComponent<bullet_logic>();
      // The freeze length comes from the bullet that struck, not from the mine.
      frozenTime = temp.freezeDuration;
      sprite.color = new Color(0, 0f, 1f, 1f);
      _speed = 0f;
      _rotateSpeed = 0f;
      frozen = true;
      StartCoroutine(freezeTimer());

    }

    if (other.tag == "homingbullet" && inventoryManager.itemListCount[9] > 0 && frozen == false)
    {
      homing_bullet_logic temp = other.GetComponent<homing_bullet_logic>();
      frozenTime = temp.freezeDuration;
      sprite.color = new Color(0, 0f, 1f, 1f);
      _speed = 0f;
      _rotateSpeed = 0f;
      frozen = true;
      StartCoroutine(freezeTimer());

    }
  }


  IEnumerator freezeTimer()
  {
    yield return new WaitForSeconds(frozenTime);
    sprite.color = new Color(1, 1f, 1f, 1);
    // Resets the motion to the fixed values 5 and 100 and the tint to white.
    _speed = 5f;
    _rotateSpeed = 100f;
    frozen = false;
  }
}
