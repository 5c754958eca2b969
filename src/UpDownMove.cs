/*
 * Each frame nudges the object up or down at a random speed in -3..3 units per second, so it
 * wanders with no set path.
 */
using UnityEngine;

public class UpDownMove : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    private void Move()
    {
        transform.Translate(0, Random.Range(-3f, 3f) * Time.deltaTime, 0);
    }


}
