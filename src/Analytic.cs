/*
 * Wraps Unity Analytics' CustomEvent so each event carries exactly one named parameter, with
 * constants for the level event names and parameter.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public static class Analytic
{
    public const string EVENT_LEVEL_PASSED = "level_passed";
    public const string EVENT_LEVEL_FAILED = "level_failed";
    public const string EVENT_PARAM_LEVEL = "level";

    public static void SendEvent(string eventName, string paramName, object value)
    {
        Analytics.CustomEvent(eventName, new Dictionary<string, object> { { paramName, value } });
    }
}
