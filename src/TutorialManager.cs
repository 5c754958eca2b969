/*
 * Spawns a copy of the configured explosion effect at the position and rotation of a set point
 * whenever CreateExploision is called; Start and Update are empty.
 */
using UnityEngine;
using UnityStandardAssets._2D;

public class TutorialManager : MonoBehaviour
{
    [SerializeField]
    GameObject explosion;
    [SerializeField]
    GameObject explosionPoint;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }



    public void CreateExploision()
    {
        Instantiate(explosion, new Vector3(explosionPoint.transform.position.x, explosionPoint.transform.position.y, explosionPoint.transform.position.z), explosionPoint.transform.rotation);
    }
}
