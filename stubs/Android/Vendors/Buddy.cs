// Stand-in for the Buddy analytics SDK and its service, which can't be had. It keeps the users
// created in this run and the one logged in; metrics and metadata are accepted while a user is
// logged in, and go nowhere.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BuddySDK.Models;

namespace BuddySDK.Models
{
	public class Metric
	{
	}

	public class User
	{
	}
}

namespace BuddySDK
{
	public class BuddyResult<T>
	{
		public bool IsSuccess { get; set; }
		public T Value { get; set; }
	}

	public static class Buddy
	{
		static readonly Dictionary<string, string> users = new Dictionary<string, string> ();
		static string current;

		public static void Init (string appId, string appKey)
		{
		}

		static Task<BuddyResult<T>> Result<T> (bool success, T value)
		{
			return Task.FromResult (new BuddyResult<T> { IsSuccess = success, Value = success ? value : default (T) });
		}

		public static Task<BuddyResult<User>> CreateUserAsync (string username, string password)
		{
			lock (users) {
				if (users.ContainsKey (username))
					return Result<User> (false, null);
				users [username] = password;
				current = username;
				return Result (true, new User ());
			}
		}

		public static Task<BuddyResult<User>> LoginUserAsync (string username, string password)
		{
			lock (users) {
				string known;
				if (!users.TryGetValue (username, out known) || known != password)
					return Result<User> (false, null);
				current = username;
				return Result (true, new User ());
			}
		}

		public static Task LogoutUserAsync ()
		{
			current = null;
			return Task.CompletedTask;
		}

		public static Task<BuddyResult<Metric>> RecordMetricAsync (string key, IDictionary<string, object> values = null, DateTime? submitted = null)
		{
			return Result (current != null, new Metric ());
		}

		public static Task<BuddyResult<T>> PutAsync<T> (string path, object parameters)
		{
			return Result (current != null, default (T));
		}
	}
}
