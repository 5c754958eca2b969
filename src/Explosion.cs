/*
 * Plays the explosion sound on spawn and destroys its own object 0.8 seconds later.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    private AudioManager audioManager;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        audioManager.Play("exploison");
        Destroy(gameObject, 0.8f);
    }
    
}
