/*
 * Runs a telegraphed laser: on spawn it turns its local up toward the object tagged player and
 * plays a warning, it enables laserBeam after 0.5 seconds, and it destroys itself at 3 seconds.
 * Contact with a bomb or minibomb removes it early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class laser_logic : MonoBehaviour
{

  private GameObject player;
  public GameObject laserBeam;

  public AudioSource laserWarning;
  public AudioSource laserSpawn;

  // Start is called before the first frame update
  void Start()
  {
    player = GameObject.FindGameObjectWithTag("player");

    Vector3 lookDirection = player.transform.position - transform.position;
    // The angle of the vector pointing away from the player, plus 90 degrees, leaves local up
    // aimed at the player; with the player straight below, Atan2 gives 90 and the rotation becomes
    // 180.
    float angle = Mathf.Atan2(-lookDirection.y, -lookDirection.x) * Mathf.Rad2Deg;
    transform.rotation = Quaternion.Euler(0, 0, angle + 90);

    StartCoroutine(laserTimer());
    StartCoroutine(deleter());

    laserWarning.Play();
  }

  // Update is called once per frame
  void Update()
  {

  }

  private void OnTriggerEnter2D(Collider2D other)
  {
    if(other.tag == "bomb" || other.tag == "minibomb")
    {
      Destroy(this.gameObject);

        }
    }

  IEnumerator laserTimer()
  {
    yield return new WaitForSeconds(0.5f);

    laserSpawn.Play();
    laserBeam.SetActive(true);
  }


  IEnumerator deleter()
  {
    yield return new WaitForSeconds(3f);
    Destroy(this.gameObject);
  }


}
