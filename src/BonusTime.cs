using UnityEngine;
using UnityStandardAssets._2D;

public class BonusTime : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StrartBunusTime()
    {
        StartCoroutine(FindObjectOfType<Player>().BonusTime());
    }
}
