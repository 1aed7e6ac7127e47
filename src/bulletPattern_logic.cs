/*
 * Acts as a bullet emitter: it fires the prefabs in bulletPattern in sequence while a second
 * coroutine moves or turns the emitter, and it removes itself after _deleteTimer seconds. Both
 * loops branch on _patternID, so one ID picks both the firing rhythm and the motion. Spawned
 * bullets are parented to the object tagged container instead of the emitter, so they outlive it
 * and do not follow its later motion. The firing sound is throttled through playAudio and
 * audioCooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bulletPattern_logic : MonoBehaviour
{
  [SerializeField]
  private int _patternID;
  public GameObject[] bulletPattern;
  [SerializeField]
  private float _rotateSpeed;
  [SerializeField]
  private float oscLowerbound;
  [SerializeField]
  private float oscUpperbound;
  [SerializeField]
  private float orbitSpeed;
  [SerializeField]
  private GameObject orbiter;
  [SerializeField]
  private float _fireCooldown = 0.5f;
  [SerializeField]
  private float _deleteTimer = 10f;
  public GameObject player;
  private GameObject _bulletContainer;

  public AudioSource bulletAudio;
  private bool playAudio = true;
  [SerializeField]
  private float audioTimer;

  // Start is called before the first frame update
  void Start()
  {
    // An object tagged container must exist in the scene, because every spawned bullet is
    // reparented to it.
    _bulletContainer = GameObject.FindGameObjectWithTag("container");


    StartCoroutine(spawnPattern());
    StartCoroutine(patternMove());
    StartCoroutine(deleter());
  }

  // Update is called once per frame
  void Update()
  {

  }

  IEnumerator spawnPattern()
  {

    // The first shot happens on the frame after Start.
    yield return null;

    while (true)
    {
      switch (_patternID)
      {
        case 0:
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
          {
            // Fires each prefab once in array order, waiting _fireCooldown after each, and then
            // the outer loop starts over; with three prefabs and a cooldown of 0.5 that is one
            // shot every 0.5 seconds, with the cycle repeating every 1.5 seconds.
            for (int i = 0; i < bulletPattern.Length; i++)
            {
              GameObject bullet = Instantiate(bulletPattern[i], transform.position, Quaternion.identity);

                            if (playAudio)
                            {
                                // The sound plays at most once per audioTimer seconds however fast
                                // bullets spawn; audioCooldown sets the flag back.
                                bulletAudio.Play();
                                playAudio = false;
                                StartCoroutine(audioCooldown());
                            }
                            // Copying the emitter's current rotation sends each bullet along the
                            // direction the emitter faces at the moment of firing.
                            bullet.transform.rotation = transform.rotation;
              bullet.transform.parent = _bulletContainer.transform;

              yield return new WaitForSeconds(_fireCooldown);
            }
            break;
          }

        case 1:
          {
            // Same cycle as above, but the bullets keep the identity rotation instead of taking
            // the emitter's rotation.
            for (int i = 0; i < bulletPattern.Length; i++)
            {
              GameObject bullet = Instantiate(bulletPattern[i], transform.position, Quaternion.identity);

                            if (playAudio)
                            {
                                bulletAudio.Play();
                                playAudio = false;
                                StartCoroutine(audioCooldown());
                            }

                            bullet.transform.parent = _bulletContainer.transform;

              yield return new WaitForSeconds(_fireCooldown);
            }
            break;
          }

        case 8:
          {
            // Waits once, then spawns the whole array in the same frame as a burst that shares the
            // emitter's rotation.
            yield return new WaitForSeconds(_fireCooldown);
            for (int i = 0; i < bulletPattern.Length; i++)
            {
              GameObject bullet = Instantiate(bulletPattern[i], transform.position, Quaternion.identity);

                            if (playAudio)
                            {
                                bulletAudio.Play();
                                playAudio = false;
                                StartCoroutine(audioCooldown());
                            }

                            bullet.transform.rotation = transform.rotation;
              bullet.transform.parent = _bulletContainer.transform;
            }
            break;
          }
      }





    }
  }

  IEnumerator patternMove()
  {
    yield return null; //start right at 1 frame so the movement doesnt start at originalposition
    while (true)
    {
      switch (_patternID)
      {
        //iterate orbit
        case 0:
          {
            if (orbiter != null)
            {
              // Circles the orbiter around the z axis at orbitSpeed degrees per second; without an
              // orbiter the emitter stays put.
              transform.RotateAround(orbiter.transform.position, new Vector3(0, 0, 1), orbitSpeed * Time.deltaTime);
            }
            yield return null;
            break;
          }
        //iterate consistent forward
        case 1:
        case 4:
        case 8:
          // These IDs leave the emitter still, and the loop only yields each frame.
          yield return null;
          break;

        //iterate CW rotation
        case 2:
          {

            // Turns by _rotateSpeed degrees per second about local z, so successive bullets fan
            // out; case 3 turns the opposite way about the reversed axis.
            transform.Rotate(Vector3.forward, _rotateSpeed * Time.deltaTime, Space.Self);
            yield return null;
            break;
          }

        //iterate CCW rotation
        case 3:
          {
            transform.Rotate(Vector3.back, _rotateSpeed * Time.deltaTime, Space.Self);
            yield return null;
            break;
          }
        case 5:
          {

            // PingPong runs from 0 to 1 and back over two seconds, which sweeps the target angle
            // between the bounds; with bounds -30 and 30 the target is -30 at time 0, 0 at time
            // 0.5 and 30 at time 1. Lerp then eases the emitter toward that target by _rotateSpeed
            // times the frame time each frame.
            float rotateAngle = Mathf.PingPong(Time.time, 1.0f) * (oscUpperbound - oscLowerbound) + oscLowerbound;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, rotateAngle), _rotateSpeed * Time.deltaTime);
            yield return null;
            break;
          }
        case 6:
          {
            float rotateAngle = Mathf.PingPong(Time.time, 1.0f) * (oscUpperbound - oscLowerbound) + oscLowerbound;
            // Same sweep with the target angle negated, mirroring case 5.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, -rotateAngle), _rotateSpeed * Time.deltaTime);
            yield return null;
            break;
          }
        case 7:
          {
            // randomRotateTimer never ends, so for ID 7 this loop stays parked here for the
            // emitter's whole life.
            yield return randomRotateTimer();
            break;
          }
   
      }







    }
  }

  IEnumerator randomRotateTimer()
  {
    while (true)
    {
      yield return new WaitForSeconds(0.01f);
      // Picks an angle between the two bounds and adds it to the current rotation every 0.01
      // seconds, which makes the emitter jitter.
      float randomAngle = UnityEngine.Random.Range(oscUpperbound, oscLowerbound);
      transform.rotation *= Quaternion.Euler(0, 0, randomAngle);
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
