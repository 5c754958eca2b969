using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loader : MonoBehaviour
{
    IEnumerator Start()
    {
        AsyncOperation asyncLoad = Application.LoadLevelAsync("MainMenu");
        yield return asyncLoad;

        Debug.Log("Loading complete");
    }
}
