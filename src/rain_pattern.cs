/*
 * Makes bullets rain down: every _fireCooldown seconds it spawns bulletPattern at a random x along
 * the top edge, parents it to the container object, and limits the sound to once per audioTimer
 * seconds. It destroys itself after _deleteTimer seconds, and the spawned shots remain because
 * they are parented to the container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rain_pattern : MonoBehaviour
{
  public GameObject bulletPattern;
  [SerializeField]
  private float _fireCooldown = 0.5f;
  [SerializeField]
  private float _deleteTimer = 10f;

  private GameObject _bulletContainer;
  public AudioSource bulletAudio;
  private bool playAudio = true;
  [SerializeField]
  private float audioTimer;

  // Start is called before the first frame update
  void Start()
  {
    _bulletContainer = GameObject.FindGameObjectWithTag("container");


    StartCoroutine(spawnPattern());
    StartCoroutine(deleter());
  }

  // Update is called once per frame
  void Update()
  {

  }

  IEnumerator spawnPattern()
  {

    yield return null;

    while (true)
    {


      // The x range and the height match the edges of the bounce box used by the projectile
      // scripts, so shots start on the top edge anywhere across its full width.
      Vector3 randomPosition = new Vector3(UnityEngine.Random.Range(-14.5f, 7.25f), 8, 0);
      Instantiate(bulletPattern, randomPosition, Quaternion.identity).transform.parent = _bulletContainer.transform;

      if(playAudio)
      {
        bulletAudio.Play();
        playAudio = false;
        StartCoroutine(audioCooldown());
      }


      yield return new WaitForSeconds(_fireCooldown);
    }

  }

  IEnumerator deleter()
  {
    yield return new WaitForSeconds(_deleteTimer);
    Destroy(this.gameObject);

  }



  IEnumerator audioCooldown()
  {
    yield return new WaitForSeconds(audioTimer);
    playAudio = true;
  }

}
