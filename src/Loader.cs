/*
 * Loads the scene named MainScene asynchronously as soon as this object starts, and logs when
 * loading has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loader : MonoBehaviour
{
    IEnumerator Start()
    {
        AsyncOperation asyncLoad = Application.LoadLevelAsync("MainScene");
        yield return asyncLoad;

        Debug.Log("Loading complete");
    }
}
