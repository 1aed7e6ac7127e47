/*
 * Moves a projectile along its local down while slowing it at a random rate, lets it turn once at
 * the arena edge, and destroys it off-screen. When it touches another moai projectile it spawns an
 * explosion and the pattern prefab with its own rotation, then removes itself 0.1 seconds later; a
 * bomb or minibomb removes it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class moaiPattern5Projectile : MonoBehaviour
{
  [SerializeField]
  private GameObject pattern;
  [SerializeField]
  private GameObject _explosionObject;
  public AudioSource explodeAudio;

  private float randomSpeedMultipler;


  [SerializeField]
  private float _speed = 10f;
  private int bounces = 1;


  // Start is called before the first frame update
  void Start()
  {
    // Integer Range gives a value from 6 to 11, which is the speed lost per second.
    randomSpeedMultipler = UnityEngine.Random.Range(6, 12);


  }

  // Update is called once per frame
  void Update()
  {



    // Starting at 10 with a rate of 8, the projectile stops after about 1.25 seconds, and movement
    // halts once speed goes negative.
    if (_speed >= 0)
    {
            _speed -= Time.deltaTime * randomSpeedMultipler;
      transform.Translate(Vector3.down * _speed * Time.deltaTime);
    }


    if (transform.position.y <= -10 | transform.position.y >= 10)
    {

      Destroy(this.gameObject);
    }
    else if (transform.position.x <= -16 | transform.position.x >= 16)
    {
      Destroy(this.gameObject);
    }


    // Uses the same edge box as projectile_logic; with bounces starting at 1, the projectile turns
    // 120 degrees one way or the other and gains 3 speed only once.
    if (transform.position.y >= 8 || transform.position.y <= -8 || transform.position.x >= 7.25 || transform.position.x <= -14.5)
    {
            if (bounces > 0)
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
      _speed = _speed + 3;
      bounces = bounces - 1;
            }

    }

  }

  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.tag == "bomb" | other.tag == "minibomb")
    {
      Destroy(this.gameObject);

    }
    else if(other.tag == "moaiProjectile")
    {
      Instantiate(_explosionObject, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);

      GameObject patternInstantiate = Instantiate(pattern, transform.position, Quaternion.identity);
      patternInstantiate.transform.rotation = transform.rotation;
      if (explodeAudio != null)
      {
        explodeAudio.Play();
      }

      StartCoroutine(deleter());
    }

  }

  IEnumerator deleter()
  {
    yield return new WaitForSeconds(0.1f);
    Destroy(this.gameObject);
  }

}
