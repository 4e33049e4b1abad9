/*
 * Data types shared by JSON replies and a local SQLite store: Newtonsoft attributes map reply
 * keys, while SQLite attributes mark primary keys and keep computed members out of tables with
 * Ignore. Card, Saving and AffiliateOffer extend BaseViewModel so views can bind to them, and
 * their computed members format stored values for display through Utils and the database instance.
 * CardTracker, Settings and UIData each set Id to 1 in their constructor, so each stores one row
 * per table. Card's delete command reaches listeners only through the MessagingCenter message it
 * sends.
 */
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

using Xamarin.Forms;

namespace ObdeTec.ShopAndSave
{
	public class CardList
	{
		public CardList()
		{
		}

		[JsonProperty("cards")]
		public List<Card> Cards { get; set; }
	}

	public class Card : BaseViewModel
	{
		public Card()
		{
		}

		[JsonProperty("token")]
		[PrimaryKey]
		public string Token { get; set; }

		[JsonProperty("last4Digits")]
		public string Last4Digits { get; set; }

		[JsonProperty("cardType")]
		public string CardType { get; set; }


		/// <summary>
		/// Cache for the decoded digits; Ignore keeps it out of the table, so each Card loaded from
		/// the database decodes again on its first read.
		/// </summary>
		[Ignore]
		string DecodedDigits { get; set; }
		[Ignore]
		public string DecodedLast4Digits
		{
			get
			{
				// Decodes once per instance while the result is non-null; if DecodeCard returns
				// null, every read calls it again, and the text shown is then just "xxxx ".
				if(DecodedDigits == null) {
					DecodedDigits = ShopAndSaveDatabase.Instance().DecodeCard(Last4Digits);
				}
				return "xxxx " + DecodedDigits;
			}
		}

		[Ignore]
		public ICommand ItemDeletedCommand
		{
			get
			{ 
				// A new Command is built on each read, each bound to this card's OnDeleteSelected.
				return new Command(OnDeleteSelected); 
			}
		}

		[Ignore]
		public string CardTypeUpper
		{
			get
			{
				return Utils.FormatCardName(CardType);
			}
		}

		void OnDeleteSelected()
		{
			// The card itself is the sender, so subscribers to "OnDeleteItem" learn which card was
			// chosen for deletion.
			MessagingCenter.Send<Card>(this, "OnDeleteItem");
		}

	}

	public class CardTracker
	{
		public CardTracker()
		{
			// The fixed key 1 keeps a single tracker row; the expected count starts at zero until
			// it is set.
			Id = 1;
			ExpectedNumberOfCards = 0;
		}

		[PrimaryKey]
		public int Id { get; set; }

		public int ExpectedNumberOfCards { get; set; }
		public DateTime DateToExpireWaiting { get; set; }
	}

	public class Settings
	{
		public Settings()
		{
			// Newtonsoft runs this constructor before applying JSON keys, so the defaults of 5
			// remain only when the reply omits the matching key.
			Id = 1;
			AffiliateOffersPercentage = 5; 
			AffiliateOffersPopupTimeout = 5;
		}

		[PrimaryKey]
		public int Id { get; set; }


		public string UserId { get; set; }
		public string UserUuid { get; set; }

		[JsonProperty("cardLinkedPid")]
		public string CardLinkedPid { get; set; }
		[JsonProperty("cardLinkedUserEmailAddress")]
		public string CardLinkedUserEmailAddress {  get; set; }
		[JsonProperty("cardLinkedUrl")]
		public string CardLinkedUrl { get; set; }
		[JsonProperty("cardLinkedRedirectUrl")]
		public string CardLinkedRedirectUrl { get; set; }
		[JsonProperty("affiliateOffersUrlMask")]
		public string AffiliateOffersUrlMask { get; set; }
		[JsonProperty("affiliateOffersPercentage")]
		public double AffiliateOffersPercentage { get; set; }
		[JsonProperty("affiliateOffersPopupTimeout")]
		public int AffiliateOffersPopupTimeout { get; set; }

	}

	public class UIData
    {
        public UIData()
        {
            Id = 1;
        }
        [PrimaryKey]
        public int Id { get; set; }
        public DateTime OfferLastFetched { get; set; }
        public DateTime LocationLastFetched { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string DivisionName { get; set; }
        public string AffilateCategory { get; set; }
        public string AffiliateSubCategory { get; set; }
        public string CardType { get; set; }
    }

    public class AffiliateDivision
    {
        public AffiliateDivision()
        {
        }
        [PrimaryKey]
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("lat")]
        public double Lat { get; set; }
        [JsonProperty("lng")]
        public double Lng { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Copies every field including Id, so the target also takes on the other division's
        /// primary key.
        /// </summary>
        public void Assign(AffiliateDivision other)
        {
            Id = other.Id;
            Country = other.Country;
            Lat = other.Lat;
            Lng = other.Lng;
            Name = other.Name;
        }
    }

    public class AffiliateCategory
    {
        public AffiliateCategory()
        {
        }
        public AffiliateCategory(JsonReply json)
        {
            CategoryName = json.Category;
            // Stores the list as one comma-joined column, e.g. ["Food","Travel"] becomes
            // "Food,Travel"; a null list makes Join throw.
            SubCategories = String.Join(",", json.SubCategories);
        }
        [PrimaryKey]
        public string CategoryName { get; set; }
        public string SubCategories { get; set; }

        public string[] GetListOfSubCategories()
        {
            // Reverses the join: "Food,Travel" gives two items, while an empty string gives one
            // empty item rather than none.
            return SubCategories.Split(',');
        }

        public class JsonReply
        {
            public JsonReply()
            { }
            [JsonProperty("category")]
            public string Category { get; set; }
            [JsonProperty("subcategories")]
            public List<string> SubCategories { get; set; }
        }

    }

    public class Saving : BaseViewModel
    {
        public Saving()
        { }
		/// <summary>
		/// AutoIncrement lets SQLite assign Id when a row is inserted.
		/// </summary>
		[PrimaryKey]
		[AutoIncrement]
		public int Id { get; set; }
		[JsonProperty("saveCycleFrom")]
        public DateTime? SaveCycleFrom { get; set; }
        [JsonProperty("saveCycleTo")]
        public DateTime? SaveCycleTo { get; set; }
        [JsonProperty("totalSavedCents")]
        public int TotalSavedCents { get; set; }
        [JsonProperty("category")]
        public string Category { get; set; }


        /// <summary>
        /// Only the saved total is copied; cycle dates, category and Id keep their values, and
        /// returning this lets the caller chain or store the updated row.
        /// </summary>
        public Saving UpdateFrom(Saving other)
        {
            TotalSavedCents = other.TotalSavedCents;
            return this;
        }

        public class SavingsList
        {
            public SavingsList()
            { }

            [JsonProperty("cardLinkedOffers")]
            public List<Saving> CardLinkedOffers { get; set; }
            [JsonProperty("affiliateOffers")]
            public List<Saving> AffiliateOffers { get; set; }
        }
    }

    public class AffiliateOffer : BaseViewModel
    {
        public AffiliateOffer()
        {
        }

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
        public int RewardCents { get; set; }
        [JsonProperty("hasMultiplePrices")]
        public bool HasMultiplePrices { get; set; }
        [JsonProperty("purchaseUrl")]
        public string PurchaseUrl { get; set; }
        [JsonProperty("index")]
        public int Index { get; set; }

        [Ignore]
        public ImageSource Logo
        {
            get
            {
                // Each read builds a fresh UriImageSource whose image cache lasts five days; new
                // Uri throws if ImageUrl is null or not an absolute URI.
                return new UriImageSource()
                {
                    Uri = new Uri(ImageUrl),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };
            }
            set
            {
                // The assigned value is discarded; setting Logo only raises the change notice so
                // bindings read the getter again.
                OnPropertyChanged("Logo");
            }
        }
        public string Savings
        { 
            get
            {
                return Utils.GetStringFromAmountNoZero(RewardCents);
            }
        }
    }

}
