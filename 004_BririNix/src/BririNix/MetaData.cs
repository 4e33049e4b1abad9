using System.Net.Http;
using System.Threading.Tasks;

namespace BririNix
{
	/// <summary>
	/// The app's metadata events, posted to the service's events endpoint.
	/// </summary>
	public class MetaData
	{
		/// <summary>
		/// Posts one event, given as its JSON text. Returns false on any exception, and the
		/// exception is dropped.
		/// </summary>
		public static async Task<bool> Save(string item)
		{
			try
			{
				await Service.Instance.CallCustomApiAsync<object, string>(Constants.ApiEndpoints.Events, item, HttpMethod.Post);
				return true;
			}
			catch
			{
			}
			return false;
		}
	}
}
