/*
 * Sends the given name to Unity Analytics as a parameterless custom event.
 */
using UnityEngine;
using UnityEngine.Analytics;

public static class Analytic
{
    public static void SendAnalytic(string customstring)
    {
        Analytics.CustomEvent(customstring);
    }
}
