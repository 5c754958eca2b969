/*
 * Deactivates a platform once its x position passes left of the scene object named
 * DestructionPoint, which is looked up by name in Start.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    private Transform destructionPoint;

    void Start()
    {
        destructionPoint = GameObject.Find("DestructionPoint").transform;
    }

    void Update()
    {
        if (transform.position.x < destructionPoint.position.x)
        {
            gameObject.SetActive(false);
        }
    }
}
