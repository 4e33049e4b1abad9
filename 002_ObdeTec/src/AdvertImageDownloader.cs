/*
 * A background loop started by the constructor takes queued advert ids and, for each, downloads
 * the advert's image, saves it as an image record and links the advert to that record.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using ObdeTec.Data;

namespace ObdeTec
{
	public class AdvertImageDownloader
	{
		BlockingCollection<int> advertIds = new BlockingCollection<int> ();
		HttpClient httpClient = new HttpClient ();

		public AdvertImageDownloader ()
		{
			Task.Factory.StartNew (() => {
				while (!advertIds.IsCompleted) {
					var item = -1;
					try {
						item = advertIds.Take ();
					} catch (InvalidOperationException) {
					}
					if (item != -1) {
						Process (item);
					}
				}
				return 1;
			});
		}

		public void Add (int id)
		{
			if (id != -1) {
				advertIds.Add (id);
			}
		}

		/// <summary>
		/// async void, so the loop moves to the next id without awaiting this download; exceptions
		/// are swallowed here.
		/// </summary>
		async void Process (int recordId)
		{
			try {
				var imageRecord = new AdvertImage ();
				var advert = ObdeTecDatabase.Instance ().GetAdvert (recordId);
				imageRecord.Data = await httpClient.GetByteArrayAsync (advert.ImageUrl);
				advert.AdvertImage_ID = ObdeTecDatabase.Instance ().SaveAdvertImage (imageRecord);
				ObdeTecDatabase.Instance ().SaveAdvert (advert);
			} catch (Exception) {														
			}
		}

	}
}
