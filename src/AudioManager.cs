/*
 * Plays the game's sound effects through one AudioSource and controls global audio. Play maps a
 * sound name to a clip and a fixed volume scale. It does nothing when the saved soundOn setting is
 * off or when the name matches none of its eleven cases. Mute and Resume also set the volume of
 * MenuManager's background music source, so MenuManager must be found in Start before either is
 * called. Pause and UnPause toggle Unity's global AudioListener.pause, which silences every source
 * at once.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip starSound;
    public AudioClip bonusSound;
    public AudioClip jumpSound;
    public AudioClip duckSound;
    public AudioClip deathSound;
    public AudioClip startLevelSound;
    public AudioClip winLevelSound;
    public AudioClip explosionSound;
    public AudioClip knifeSound;
    public AudioClip buttonSound;
    public AudioClip bonusBackgroundSound;

    AudioSource audioSource;
    MenuManager menuManager;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // The source's own clip starts only when the saved settings have sound on.
        if (FileManager.GetPlayerStatsFromFile().soundOn)
        {
            audioSource.Play();
        }
        AudioListener.pause = false;
        menuManager = FindObjectOfType<MenuManager>();
    }

    /// <summary>
    /// Reads the stats file on each call, so a changed sound setting applies to the very next
    /// effect. The second PlayOneShot argument scales the clip against the source volume, for
    /// example 0.2 for stars.
    /// </summary>
    public void Play(string sound)
    {
        if (FileManager.GetPlayerStatsFromFile().soundOn)
        {
            if (sound == "star")
            {
                audioSource.PlayOneShot(starSound, 0.2f);
            }
            if (sound == "bonus")
            {
                audioSource.PlayOneShot(bonusSound, 0.3f);
            }
            if (sound == "jump")
            {
                audioSource.PlayOneShot(jumpSound, 0.3f);
            }
            if (sound == "duck")
            {
                audioSource.PlayOneShot(duckSound, 0.3f);
            }
            if (sound == "death")
            {
                audioSource.PlayOneShot(deathSound, 0.3f);
            }
            if (sound == "button")
            {
                audioSource.PlayOneShot(buttonSound, 0.3f);
            }
            if (sound == "start_round")
            {
                audioSource.PlayOneShot(startLevelSound, 0.1f);
            }
            if (sound == "knife")
            {
                audioSource.PlayOneShot(knifeSound, 0.5f);
            }
            if (sound == "exploison")
            {
                audioSource.PlayOneShot(explosionSound, 0.3f);
            }
            if (sound == "win_round")
            {
                audioSource.PlayOneShot(winLevelSound, 0.1f);
            }
            if (sound == "bonusBG")
            {
                audioSource.PlayOneShot(bonusBackgroundSound, 0.25f);
            }
        }
    }

    public void Mute()
    {
        audioSource.volume = 0;
        menuManager.audioSource.volume = 0;
    }

    public void Resume()
    {
        // AudioSource.volume is clamped to the range 0 to 1, so 100 stores 1, and the music source
        // then ends at 0.15.
        audioSource.volume = 100;
        menuManager.audioSource.volume = 100;
        menuManager.audioSource.volume *= 0.15f;
    }

    public void Stop()
    {
        audioSource.Stop();
    }

    public void Pause()
    {
        AudioListener.pause = true;
    }

    public void UnPause()
    {
        AudioListener.pause = false;
    }
}
