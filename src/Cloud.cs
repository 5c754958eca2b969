using UnityEngine;

public class Cloud : MonoBehaviour
{
    public Transform destructionPoint;
    // Use this for initialization
    void Start()
    {
        destructionPoint = GameObject.Find("DestructionPoint").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < destructionPoint.position.x)
        {
            gameObject.SetActive(false);
        }
        transform.Translate(2 * Time.deltaTime, 0, 0);
    }
}
