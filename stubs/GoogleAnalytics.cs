// Stand-in for the Google Analytics plugin, an analytics service: it sends nothing, it prints the
// screens logged.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title) => Console.WriteLine("Analytics: screen " + title);
}
