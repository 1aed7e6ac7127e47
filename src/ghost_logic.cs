/*
 * Moves a ghost upward at _speed while it sways sideways on a sine of the elapsed time, and
 * destroys parentObject once the ghost reaches y 12.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ghost_logic : MonoBehaviour
{
  [SerializeField]
  private float _speed = 2.0f;

  [SerializeField]
  private float _oscillationFrequency = 1.0f; // Frequency of the horizontal oscillation

  [SerializeField]
  private GameObject parentObject;

  void Start()
  {
    StartCoroutine(GhostMove());

  }

  void Update()
  {
    if(transform.position.y >= 12)
    {
      Destroy(parentObject);
    }
  }



  IEnumerator GhostMove()
  {
    
    float elapsedTime = 0.0f;
    while (true)
    {
      // Move enemy upwards
      transform.Translate(Vector3.up * _speed * Time.deltaTime);

      // Calculate oscillating movement using sine function
      float horizontalOffset = Mathf.Sin(elapsedTime * _oscillationFrequency);
      // Sideways velocity is sin(time times frequency) times _speed, so with a frequency of 1 and
      // a speed of 2 it swings between 2 and -2 units per second over about 6.3 seconds.
      transform.Translate(Vector3.right * horizontalOffset * _speed * Time.deltaTime);

      //Update elapsed time
      elapsedTime += Time.deltaTime;

      yield return null;
    }

  }

}
