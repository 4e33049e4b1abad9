/*
 * Contract for recording timestamped keyed JSON metrics and metadata, plus async login and logout.
 */
using System;
using System.Threading.Tasks;
#pragma warning disable 1591

namespace ObdeTec
{
	public interface IBuddyHelper
	{
		Task<bool> RecordMetricAsync(string key, string json, DateTime dt);
		Task<bool> RecordMetaDataAsync(string key, string json, DateTime dt);
		Task Login();
		Task LogOut();
	}
}
