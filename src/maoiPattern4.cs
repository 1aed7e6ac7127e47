/*
 * Slides the object toward a fixed x position chosen by id, slowing as it closes in, and stops
 * once it is within 0.01 units or after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class maoiPattern4 : MonoBehaviour
{
  [SerializeField]
  private int id;
  private float _speed = 6f;

  private Vector3 targetPosition;

  // Start is called before the first frame update
  void Start()
  {
    StartCoroutine(movement());
  }

  // Update is called once per frame
  void Update()  { }

  IEnumerator movement()
  {
  
    // Any id other than 0 or 1 leaves targetPosition at the origin.
    switch (id)
    {
      case 0:
        targetPosition = new Vector3(-13f,0,0);
        break;
      case 1:
        targetPosition = new Vector3(6.25f,0,0);
        break;
    }

    float timer = 2f;

    while (Vector3.Distance(transform.position, targetPosition) > 0.01f && timer > 0 )
    {
      timer -= Time.deltaTime;

      // Each frame covers _speed times the frame time of the remaining gap, about 10 percent at 60
      // frames per second, so the motion slows as the object nears the target.
      transform.position = Vector3.Lerp(transform.position, targetPosition, _speed * Time.deltaTime);
      yield return null;


    }
    yield return null;

  }
}
