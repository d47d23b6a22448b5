/*
 * Static wrapper around an Android Java class that schedules and cancels status-bar notifications.
 * The static constructor creates the class handle only on Android and logs any failure, leaving
 * the handle null. Each method does nothing unless the handle exists and the platform is Android.
 */
using System;
using UnityEngine;

public static class ScheduleNotificationHelper
{
    static AndroidJavaClass _plugin;

    /// <summary>
    /// Runs once, before the first use of the class; on other platforms _plugin stays null.
    /// </summary>
    static ScheduleNotificationHelper()
    {
        if (_plugin == null)
        {
            if (Application.platform != RuntimePlatform.Android)
                return;

            try
            {
                _plugin = new AndroidJavaClass("com.fenrovik.androidhelpers.ScheduledNotification");
            }
            catch (Exception e)
            {
                Debug.Log("ScheduleNotification() err:" + e.Message);
                _plugin = null;
            }
        }
    }


    public static void scheduleStatusBarGameNotification(string message, string title, int seconds)
    {
        if (_plugin != null)
        {
            if (Application.platform != RuntimePlatform.Android)
                return;

            // Calls the Java static method and discards the long it returns.
            _plugin.CallStatic<long>("scheduleGameNotification", message, title, seconds);
        }
    }


    public static void scheduleStatusBarGameNotificationR(string message, string title, int seconds, int rpseconds)
    {
        if (_plugin != null)
        {
            if (Application.platform != RuntimePlatform.Android)
                return;

            // Passes true and rpseconds after the delay.
            _plugin.CallStatic<long>("scheduleGameNotificationR", message, title, seconds, true, rpseconds);
        }
    }
    public static void scheduleStatusBarWebNotification(string message, string title, string uri, int seconds)
    {
        if (_plugin != null)
        {
            if (Application.platform != RuntimePlatform.Android)
                return;

            // The uri is lowercased before it is passed to Java.
            _plugin.CallStatic<long>("scheduleWebNotification", message, title, uri.ToLower(), seconds);
        }
    }

    public static void cancelScheduledNotification()
    {
        if (_plugin != null)
        {
            if (Application.platform != RuntimePlatform.Android)
                return;

            _plugin.CallStatic("cancelScheduledNotification");
        }
    }

}
