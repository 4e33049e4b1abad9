using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObdeTec;
using ObdeTec.Android;
using BuddySDK;
using BuddySDK.Models;
using Xamarin.Forms;
using Newtonsoft.Json;

namespace ObdeTec
{
    /// <summary>
    /// Keeps one Buddy session for the app; the two volatile flags hold the login state across the
    /// async metric and metadata calls.
    /// </summary>
    public class BuddyHelper : IBuddyHelper
    {
        // Vars
        volatile bool loggedIn = false;
        volatile bool loggingIn = false;

        private INetworkUtils networkUtils;

        public BuddyHelper(INetworkUtils networkUtils)
        {
            this.networkUtils = networkUtils;
            // Buddy is initialised once per helper, before any call below can reach it.
            BuddySDK.Buddy.Init(BuildConfig.BuddyAppId, BuildConfig.BuddyAppKey);
        }

        public async Task<bool> RecordMetricAsync(
            string key, string json, DateTime dt)
        {
            // This should not happen but avoid a crash anyway
            try
            {
                // Return early if there is no connection available
                if (!networkUtils.IsConnectionAvailable()) return false;

                // Do we need to login or re-login?
                if (!loggedIn && !loggingIn)
                    await Login();

                // Deserialise the properties
                Dictionary<string, object> dict = null;
                // A null json sends the metric with no properties instead of failing to parse.
                if (json != null)
                    dict = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);

                BuddyResult<Metric> result = await Buddy.RecordMetricAsync(key, dict, submitted: dt);
                if (!result.IsSuccess)
                {
                    // One failed call forces a full logout and login, then exactly one retry; a
                    // second failure is returned as false.
                    await LogOut();
                    await Login();
                    result = await Buddy.RecordMetricAsync(key, dict, submitted: dt);
                }

                return result.IsSuccess;
            }
            catch (Exception)
            {
                // Nothing we can do at this point apart from log the error
            }

            return false;
        }

        public async Task<bool> RecordMetaDataAsync(
            string key, string json, DateTime dt)
        {
            // This should not happen but avoid a crash anyway
            try
            {
                // Return early if there is no connection available
                if (!networkUtils.IsConnectionAvailable()) return false;

                // Do we need to login or re-login?
                if (!loggedIn)
                {
                    // While another login is still in flight, metadata is dropped and false is
                    // returned, rather than starting a second login.
                    if (loggingIn) return false;
                    await Login();
                }

                // The key joins phone number, caller key and the local file time of dt, so two
                // writes with the same key and timestamp overwrite each other.
                var result = await Buddy.PutAsync<bool>("/metadata/app/" +
                    App.PhoneNumber + "_" + key + "_" + dt.ToFileTime().ToString(),
                    new { data = json, visibility = "App" });

                if (!result.IsSuccess)
                {
                    await LogOut();
                    await Login();
                    result = await Buddy.PutAsync<bool>("/metadata/app/" +
                        App.PhoneNumber + "_" + key + "_" + dt.ToFileTime().ToString(),
                        new { data = json, visibility = "App" });
                }

                return result.IsSuccess;
            }
            catch (Exception)
            {
                // Nothing we can do at this point apart from log the error
            }

            return false;
        }

        public async Task Login()
        {
            // This should not happen but avoid a crash anyway
            try
            {
                // Guards against overlapping logins; loggingIn is set before the first await so a
                // concurrent caller returns here.
                if (loggedIn || loggingIn) return;

                long phoneNumber = App.PhoneNumber;

                loggingIn = true;
                string password = Utils.Password(phoneNumber);
                BuddyResult<User> result = await Buddy.LoginUserAsync(
                    phoneNumber.ToString(),
                    password);

                // Create a user if we can't find one, then attempt a login
                if (!result.IsSuccess)
                {
                    // A failed login is treated as an unknown user, and the phone number and
                    // derived password are used to create one.
                    result = await Buddy.CreateUserAsync(
                        phoneNumber.ToString(),
                        password);
                }

                // Both success and a non-null user are required before pending data changes are
                // pushed.
                loggedIn = result.IsSuccess && result.Value != null;
                loggingIn = false;

                // If logged in then report all outstanding data changes
                if (loggedIn)
                    ObdeTecDatabase.Instance().PushDataChanged();
 
            }
            catch (Exception)
            {
                // Nothing we can do at this point apart from log the error
                loggingIn = false;
            }
        }

        /// <summary>
        /// Both flags are cleared so the next call will log in again, even if a login was marked in
        /// progress.
        /// </summary>
        public async Task LogOut()
        {
            await Buddy.LogoutUserAsync();
            loggedIn = false;
            loggingIn = false;
        }
    }
}
