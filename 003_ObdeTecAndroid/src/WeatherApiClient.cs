using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ObdeTec.Android
{
	/// <summary>
	/// Reads the current weather at a position for the lock screen. The service is named by the
	/// OBDETEC_SERVICE_URL setting, or else the weather service's own host.
	/// </summary>
	public class WeatherApiClient
	{
		const string DefaultBaseUrl = "http://api.openweathermap.org";

		//-----------------------------------------------------------------------------------------------
		public async Task<WeatherData> GetWeather (double lat, double lng)
		{
			string baseUrl = Environment.GetEnvironmentVariable ("OBDETEC_SERVICE_URL") ?? DefaultBaseUrl;
			string url = string.Format (CultureInfo.InvariantCulture, "{0}/data/2.5/weather?lat={1}&lon={2}&units=imperial", baseUrl.TrimEnd ('/'), lat, lng);
			using (var client = new HttpClient ()) {
				string json = await client.GetStringAsync (url);
				return JsonConvert.DeserializeObject<WeatherData> (json);
			}
		}

		//-----------------------------------------------------------------------------------------------
		public class WeatherData
		{
			[JsonProperty ("weather")]
			public List<WeatherItem> Weather { get; set; }

			[JsonProperty ("main")]
			public MainData MainWeather { get; set; }

			/// <summary>
			/// Time of the reading in Unix seconds.
			/// </summary>
			public long dt { get; set; }
		}

		public class WeatherItem
		{
			[JsonProperty ("icon")]
			public string Icon { get; set; }
		}

		public class MainData
		{
			[JsonProperty ("temp")]
			public double Temp { get; set; }
		}
	}
}
