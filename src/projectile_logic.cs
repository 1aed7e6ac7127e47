/*
 * Moves an enemy shot in one of several modes chosen by flags, bounces it off the edges of the
 * play box a limited number of times, and removes it past the outer bounds, after deleteTimer
 * seconds, or on touching a bomb. Start can aim the shot at the player and start the growth
 * coroutine. Update applies one movement mode per frame, then runs the edge and bound checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class projectile_logic : MonoBehaviour
{
  [SerializeField]
  private float _speed = 8.0f;

  [SerializeField]
  private float orbitSpeed = 200.0f;

  /// <summary>
  /// Checked once in Start to aim the shot, and every frame in Update to select straight forward
  /// movement.
  /// </summary>
  public bool aimed;
  private GameObject player;

  [SerializeField]
  private bool orbiting;
  public Transform orbiter;

  [SerializeField]
  private float rotateSpeed = 200f;

  [SerializeField]
  private bool bouncing;
  [SerializeField]
  private int bounces;
  private bool inBounceZone;
  public AudioSource bounceAudio;

  [SerializeField]
  private bool rotating;

  [SerializeField]
  private bool expanding;
  private float expandRate = 0.01f;

  [SerializeField]
  private bool moving = true;

  [SerializeField]
  private float deleteTimer = 5f;


  // Start is called before the first frame update
  void Start()
  {
    if (aimed)
    {
      //Calculate the direction from starting position to the target
      player = GameObject.FindGameObjectWithTag("player");

      Vector3 lookDirection = player.transform.position - transform.position;
      float angle = Mathf.Atan2(-lookDirection.y, -lookDirection.x) * Mathf.Rad2Deg;
      // Aims the same way as the laser: local up ends up pointing at the player, which is the
      // direction Update moves along.
      transform.rotation = Quaternion.Euler(0, 0, angle + 90);


    }

    if (expanding)
    {
      StartCoroutine(scaler());
    }

    StartCoroutine(deleter());

  }

  // Update is called once per frame
  void Update()
  {
    // The flags are checked in the order aimed, orbiting, rotating, moving, and only the first
    // true one moves the shot; if none is true, or an orbiting shot has no orbiter, the shot stays
    // where it is.
    if(aimed)
    {
      transform.Translate(Vector3.up * _speed * Time.deltaTime);
    }
    else if(orbiting)
    {
      if (orbiter != null)
      {
        transform.RotateAround(orbiter.transform.position, new Vector3(0, 0, 1), orbitSpeed * Time.deltaTime);
      }
    }
    else if(rotating)
    {
      // The shot falls in world space while the sprite spins, so the spin does not change its
      // path.
      transform.Translate(Vector3.down * _speed * Time.deltaTime, Space.World);
      transform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime, Space.Self);
    }
    else if(moving)
    {
      // Moves along the shot's own down, so the rotation it was given at spawn sets its heading.
      transform.Translate(Vector3.down * _speed * Time.deltaTime);
    }

    if (transform.position.y >= 8 || transform.position.y <= -8 || transform.position.x >= 7.25 || transform.position.x <= -14.5)
    {
      // A shot turns once as it enters the bounce zone, not again while it stays there.
      if (bouncing && bounces > 0 && !inBounceZone)
      {
        switch (Random.Range(0, 2))
        {
          case 0:
            transform.rotation = transform.rotation * Quaternion.Euler(0, 0, 120);
            break;
          case 1:
            transform.rotation = transform.rotation * Quaternion.Euler(0, 0, -120);
            break;
        }
        if(bounceAudio != null)
        {
          bounceAudio.Play();
        }
        // Each bounce speeds the shot up by 3; with bounces set to 2 it turns at most twice.
        _speed = _speed + 3;
        bounces = bounces - 1;
      }
      inBounceZone = true;
    }
    else
    {
      inBounceZone = false;
    }

    // The outer bounds lie beyond the bounce box, so a shot with no bounces left passes the box
    // edge and is removed here.
    if (transform.position.y <= -10 | transform.position.y >= 10)
    {

      Destroy(this.gameObject);
    }
    else if (transform.position.x <= -16 | transform.position.x >= 16)
    {
      Destroy(this.gameObject);
    }
  }

  

  IEnumerator scaler()
  {
    while (true)
    {

      // Grows by one unit on every axis per step; with a 0.01 second wait this happens about once
      // per frame, so the shot widens quickly until deleter removes it.
      transform.localScale += new Vector3(1f, 1f, 1f);
      yield return new WaitForSeconds(expandRate);
    }

  }

  IEnumerator deleter()
  {
    yield return new WaitForSeconds(deleteTimer);
    Destroy(this.gameObject);
  }

  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.tag == "bomb" || other.tag == "minibomb")
    {
      Destroy(this.gameObject);

    }

  }

}
