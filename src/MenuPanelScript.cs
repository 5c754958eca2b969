/*
 * Exposes Over, which finds the scene's GameManager and calls its WaitAndPlay; Start and Update do
 * nothing.
 */
using UnityEngine;

public class MenuPanelScript : MonoBehaviour
{
    // Start is called before the first frame update


    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }


    public void Over()
    {
        FindObjectOfType<GameManager>().WaitAndPlay();
    }
}
