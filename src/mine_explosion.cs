using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Falls and spins for one second, then removes itself.
/// </summary>
public class mine_explosion : MonoBehaviour
{
  private float _speed = 1f;
  private float _rotateSpeed = 10f;

  // Start is called before the first frame update
  void Start()
  {
    StartCoroutine(DeleteTimer());

  }

  // Update is called once per frame
  void Update()
  {
    transform.Translate(Vector3.down * _speed * Time.deltaTime, Space.World);
    transform.Rotate(Vector3.forward, _rotateSpeed * Time.deltaTime, Space.Self);
  }

  IEnumerator DeleteTimer()
  {

    yield return new WaitForSeconds(1f);
    Destroy(this.gameObject);
  }
}
