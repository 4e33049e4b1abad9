/*
 * Models offers tied to cards, filled from JSON through Newtonsoft property names and stored with
 * SQLite, where [Ignore] members get no column. CardLinkedOffer keeps its card types as one
 * comma-joined string and derives display text, a logo source and a box color from its fields.
 * JoinCardLinkedOfferCard holds one card's token, status and status dates for an offer.
 */
using Xamarin.Forms;
using SQLite;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace ObdeTec.ShopAndSave
{

	public class CardLinkedOffer : BaseViewModel
	{
		public CardLinkedOffer ()
		{
		}

		[PrimaryKey]
		[JsonProperty("id")]
		public string Id { get; set; }

		[JsonProperty("imageUrl")]
		public string ImageUrl { get; set; }

		[JsonProperty("expiryDate")]
		public DateTime ExpiryDate { get; set; }

		[JsonProperty("title")]
		public string Title { get; set; }

		[JsonProperty("finePrint1")]
		public string FinePrint1 { get; set; }

		[JsonProperty("finePrint2")]
		public string FinePrint2 { get; set; }

		[JsonProperty("rewardCents")]
		public int RewardsCents { get; set; }

		[JsonProperty("rewardPercentage")]
		public int RewardsPercentage { get; set; }

		[JsonProperty("completionCap")]
		public int CompletionCap { get; set; }

		[JsonProperty("completionRate")]
		public int CompletionRate { get; set; }

		public string CardTypes { get; set; }

		public int Order { get; set; }

		[JsonProperty ("cardTypes")]
		[Ignore]
		public IList<string> CardTypesList {
			set {
				// A JSON array ["a","b"] becomes "a,b" in CardTypes, the stored column; there is
				// no getter.
				CardTypes = string.Join(",", (from x in value select x.ToString ()).ToArray());
			}
		}

		[JsonProperty ("cards")]
		[Ignore]
		public IList<JoinCardLinkedOfferCard> Cards {get;set;}

		[Ignore]
		public string Savings
		{
			get
			{
				// Cents are used when positive; otherwise the percentage is shown, so 15 gives
				// "15%" and 0 cents with 0 percent gives "0%".
				if ( RewardsCents > 0 )
					return Utils.GetStringFromAmountNoZero ( RewardsCents );

				return RewardsPercentage.ToString () + "%";
			}
		}

		[Ignore]
		public ImageSource Logo
		{
			get{
				// A new source is built on each read with a 5-day cache; new Uri throws on a null
				// or relative ImageUrl.
				return new UriImageSource {
					Uri = new Uri(ImageUrl),
					CachingEnabled = true,
					CacheValidity = new TimeSpan (5, 0, 0, 0)
				};
			}
		}

		[Ignore]
		public string EligibleCard {
			get {
				// Built once and cached, with every card name followed by a newline; later changes
				// to CardTypes are not reflected, and CardTypes must not be null here.
				if (_eligibleCards == null) {
					var list = CardTypes.Split (new char[] {
						','
					}).ToList ();

					foreach (var item in list) {
						_eligibleCards += Utils.FormatCardName (item) + "\n";
					}
				}

				return _eligibleCards;
			}
		}

		string _eligibleCards;

		[Ignore]
		public string CardTypesFormatted{
			get {
				if (_cardTypesFormatted == null) {
					var list = CardTypes.Split (new char[] {
						','
					}).ToList ();

                    // Split always returns at least one element, so "a,b" yields FormatCardName(a)
                    // + ", " + FormatCardName(b).
                    if (list.Count > 0)
                    {
                        _cardTypesFormatted += Utils.FormatCardName(list[0]);

                        for (int i = 1; i < list.Count; i++)
                        {
                            _cardTypesFormatted += ", " + Utils.FormatCardName(list[i]);
                        }
                    }
				}

				return _cardTypesFormatted;
			}
		}

		string _cardTypesFormatted;

		/// <summary>
		/// Defaults to AppConstants.BlueColor; each instance can be given its own color.
		/// </summary>
		Color _boxColor = AppConstants.BlueColor;

		[Ignore]
		public Color BoxColor
		{
			get {
				return _boxColor;
			}
			set {
				_boxColor = value;
			}
		}
	}

	public class JoinCardLinkedOfferCard 
	{
		public JoinCardLinkedOfferCard ()
		{
		}

		[PrimaryKey, AutoIncrement]
		public int  Id { get; set; }

		[JsonProperty("token")]
		public string CardToken { get; set; }

		/// <summary>
		/// Links this card row to its offer's Id; no JsonProperty names it.
		/// </summary>
		public String CardLinkedOfferId { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		/// <summary>
		/// These nullable dates stay null when the JSON leaves them out.
		/// </summary>
		[JsonProperty("pendingDate")]
		public DateTime? PendingDate { get; set; }

		[JsonProperty("activatedDate")]
		public DateTime? ActivatedDate { get; set; }

		[JsonProperty("redeemedDate")]
		public DateTime? RedeemedDate { get; set; }

		[JsonProperty("cancelledDate")]
		public DateTime? CancelledDate { get; set; }

		[JsonProperty("activationExpirationDate")]
		public DateTime? ActivationExpirationDate { get; set; }

		[JsonProperty("discountAmountOnRedemption")]
		public int? DiscountAmountOnRedemption { get; set; }
	}
}
