/*
 * Declares two tooltip text references and a two-second display time, with no methods.
 */
using UnityEngine;

public class TooltipManager : MonoBehaviour
{
    GameObject duckText;
    GameObject jumpText;
    public float timeToShow = 2f;
}
