/*
 * Fills this object's Text at start with the localized string for its key; the key "menu" is
 * looked up again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalText : MonoBehaviour
{
    LocalizationParser parser;
    public string key = string.Empty;

    void Start()
    {
        parser = FindObjectOfType<LocalizationParser>();
        GetComponent<Text>().text = parser.GetData(key);
    }

    private void Update()
    {
        if (key == "menu")
        {
            GetComponent<Text>().text = parser.GetData(key);
        }
    }
}
