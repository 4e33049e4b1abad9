/*
 * Answers connectivity questions for shared code through the Forms DependencyService, reading the
 * ConnectivityManager and global settings via the application context.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Net;

[assembly: Xamarin.Forms.Dependency(typeof(ObdeTec.Android.NetworkUtils))]

namespace ObdeTec.Android
{
    public class NetworkUtils : INetworkUtils
    {
        public NetworkUtils() { }
  
        /// <summary>
        /// Static so platform code can call it without a dependency instance. It is true only when
        /// an active network exists and reports itself connected, so having no active network gives
        /// false.
        /// </summary>
        public static bool IsConnected()
        {
            var connectivityManager = (global::Android.Net.ConnectivityManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;

            if ((activeConnection != null) && activeConnection.IsConnected)
            {
                return true;
            }
            return false;
        }

        public bool IsConnectionAvailable()
        {
            return IsConnected();
        }

        /// <summary>
        /// True only when the active network exists, is of Wi-Fi type and is connected. Mobile data
        /// alone gives false.
        /// </summary>
        public bool IsConnectedToWifi()
        {
            var connectivityManager = (global::Android.Net.ConnectivityManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.ConnectivityService);

            if (connectivityManager.ActiveNetworkInfo != null
                && connectivityManager.ActiveNetworkInfo.Type == global::Android.Net.ConnectivityType.Wifi
                && connectivityManager.ActiveNetworkInfo.IsConnected)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// AirplaneModeOn is 0 when off and non-zero when on. GetInt without a default throws when
        /// the setting is missing.
        /// </summary>
        public bool IsAirplaneModeOn()
        {
            return !(0 == global::Android.Provider.Settings.Global.GetInt(global::Android.App.Application.Context.ContentResolver,
                                                                   global::Android.Provider.Settings.Global.AirplaneModeOn));
        }
    }
}
