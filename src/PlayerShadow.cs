/*
 * Detaches from its parent, then follows the Player's x while keeping its own height. The size
 * methods pick a target width that the x scale moves toward.
 */
using UnityEngine;

public class PlayerShadow : MonoBehaviour
{
    private GameManager gameManager;


    public Transform target;
    private float minimum;
    private float maximum;


    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();

        transform.parent = null;
        target = FindObjectOfType<Player>().transform;
    }

    void Update()
    {

        if (target == null) target = FindObjectOfType<Player>()?.transform; // a skin change replaces the player
        if (target != null) transform.position = new Vector3(target.position.x, transform.position.y, transform.position.z);

        // The start of the Lerp is the current scale, so each frame moves the width a share
        // (deltaTime*25, about 0.42 at 60 fps) of the way to the target. Both ends are 0 until a
        // size method runs, and y is always 1.
        transform.localScale = new Vector2(

        Mathf.Lerp(minimum, maximum, Time.deltaTime * 25),
        Mathf.Lerp(1, 1, Time.deltaTime));
        minimum = transform.localScale.x;

    }




    public void RunSize()
    {
        minimum = gameObject.transform.localScale.x;
        maximum = 3;
    }

    public void SlideSize()
    {
        minimum = gameObject.transform.localScale.x;
        maximum = 6;
    }

    public void JumpSize()
    {
        minimum = gameObject.transform.localScale.x;
        maximum = 4;
    }

    public void SpeedRunSize()
    {
        minimum = gameObject.transform.localScale.x;
        maximum = 4;
    }





}
