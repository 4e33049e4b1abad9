/*
 * Keeps the app's offer, card, savings and UI state in one SQLite connection, reached through a
 * single shared instance. Init must run first: it stores the connection, creates the tables and
 * seeds the single CardTracker, Settings and UIData rows that later calls read without checking.
 * Methods that query or write take the static locker, so calls from different threads run one at a
 * time. Card and savings changes notify observers after the lock is released. Offer visibility is
 * worked out from the status strings on JoinCardLinkedOfferCard rows, which link offers to cards.
 * Destroy closes the connection and drops the instance, so the next Instance call needs Init
 * again.
 */
using SQLite;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using ObdeTec.ShopAndSave;
using Xamarin.Forms;
using System.Text;

namespace ObdeTec
{
    public class ShopAndSaveDatabase
    {
        /// <summary>
        /// Public and static, so every instance and any outside code that locks on it share one
        /// lock, and it outlives Destroy.
        /// </summary>
        public static object locker = new object ();
        /// <summary>
        /// Guards only the creation of the shared instance, not database access.
        /// </summary>
        private static object syncRoot = new object ();
        private static ShopAndSaveDatabase instance;
        /// <summary>
        /// Each event starts with a no-op delegate, so raising it with no subscribers does nothing.
        /// </summary>
        public event Action CardDataChangedObservers = delegate { };
        public event Action CardLinkedOffersChangedObservers = delegate { };
        public event Action<List<AffiliateOffer>> AffiliateOffersReceivedObservers = delegate { };
        public event Action SavingsChangedObservers = delegate { };

        /// <summary>
        /// The values stored in JoinCardLinkedOfferCard.Status; every status query compares against
        /// them exactly, so case matters.
        /// </summary>
        private const string STATUS_PENDING = "pending";
        private const string STATUS_REDEEMED = "redeemed";
        private const string STATUS_ACTIVATED = "activated";
        private const string STATUS_CANCELLED = "cancelled";

        public ShopAndSaveDatabase ()
        {
        }

        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock once an instance exists, and
        /// the second test stops two threads that both saw null from each creating one.
        /// </summary>
        public static ShopAndSaveDatabase Instance()
        {
            if (instance == null) {
                lock (syncRoot) {
                    if (instance == null) {
                        instance = new ShopAndSaveDatabase ();
                    }
                }
            }

            return instance;
        }

        public int Init(SQLiteConnection database, bool existing) {
            int version = 2;
            int result = version;
            this.database = database;
            lock (locker) {
                if (existing) {
                    result = database.CreateCommand ("PRAGMA user_version;").ExecuteScalar<int> ();
                }
                database.CreateTable<CardLinkedOffer> ();
                database.CreateTable<JoinCardLinkedOfferCard> ();
                database.CreateTable<Card> ();
                database.CreateTable<CardTracker> ();
                database.CreateTable<Saving> ();
                database.CreateTable<Settings> ();
                database.CreateTable<AffiliateDivision> ();
                database.CreateTable<AffiliateCategory> ();
                database.CreateTable<UIData> ();
                database.CreateCommand (string.Format ("PRAGMA user_version = {0};", version)).ExecuteNonQuery ();
                // CardTracker methods look the row up by Id 1 and modify it without a null check,
                // so the seed must exist. Settings and UIData are read with FirstOrDefault and
                // rely on these seeds in the same way.
                if (database.Table<CardTracker> ().FirstOrDefault (x => x.Id == 1) == null) {
                    database.Insert(new CardTracker());
                }

                if (database.Table<Settings> ().FirstOrDefault (x => x.Id == 1) == null) {
                    database.Insert(new Settings());
                }

                if (database.Table<UIData> ().FirstOrDefault (x => x.Id == 1) == null) {
                    database.Insert (new UIData ());
                }
            }
            return result;
        }

        /// <summary>
        /// Assigned only by Init; the other methods use it directly, so they need Init to have run
        /// on this instance.
        /// </summary>
        SQLiteConnection database;

        /// <summary>
        /// Closing here is not done under locker. Clearing the field means the next Instance call
        /// builds a new object, which has no connection and no cached cardCrypto until Init runs
        /// again.
        /// </summary>
        public static void Destroy() {
            if (instance != null) {
                if (instance.database != null) {
                    instance.database.Close ();
                }
            }
            instance = null;
        }

        /// <summary>
        /// Built lazily, once per instance, and keyed with Settings.UserUuid. While UserUuid is
        /// null it stays null, and each DecodeCard call tries again.
        /// </summary>
        private ICrypto cardCrypto;
        private void CreateCardCrypto() {
            if (cardCrypto == null) {
                Settings s = GetSettings ();
                if (s.UserUuid != null) {
                    cardCrypto = DependencyService.Get<ICrypto> ();
                    cardCrypto.Init (s.UserUuid);
                }
            }
        }

        /// <summary>
        /// Expects base64 ciphertext. It decrypts it and decodes the bytes as UTF-8. Returns an
        /// empty string when no UserUuid is set yet, or when anything throws, such as invalid
        /// base64 or a failed decrypt, so callers can't tell the two cases apart.
        /// </summary>
        public string DecodeCard(string digits) {
            string result = string.Empty;
            try {
                CreateCardCrypto ();
                if (cardCrypto != null) {
                    byte[] data = Convert.FromBase64String (digits);
                    byte[] decodedByteArray = cardCrypto.Decrypt(data);
                    result = Encoding.UTF8.GetString (decodedByteArray, 0, decodedByteArray.Length);
                }
            } catch (Exception) {
                // bad key
            }
            return result;
        }

        /// <summary>
        /// Counts every stored offer, including expired offers and offers with join rows.
        /// </summary>
        public int GetCardLinkedOffersCount() {
            lock (locker) {
                var items = from i in database.Table<CardLinkedOffer> ()
                            select i;
                return items.Count();
            }
        }

        /// <summary>
        /// Builds the list of offers the user can still pick. It keeps offers with more than an
        /// hour left, optionally limited to one card type. Offers with no join row are always kept.
        /// Offers with join rows are kept only if none of those rows is pending or activated and
        /// the redemption cap and rate allow another use. The result is sorted by Order.
        /// </summary>
        public List<CardLinkedOffer> GetCardLinkedOffers(String cardFilter) {
            lock (locker) {
                var tempList = new List<CardLinkedOffer>();

                //Hide any offers that have less than 1hr left, because the server won't let us activate it
                var dtNow = DateTime.UtcNow.AddHours(1);
                var offers = database.Table<CardLinkedOffer> ().Where(i => i.ExpiryDate > dtNow).ToList();
                if (cardFilter != null) {
                    // Both sides are lowercased, so matching ignores case and is a substring test:
                    // a filter of "Visa" matches CardTypes "visa". A null CardTypes would throw
                    // here.
                    offers = offers.Where(offer => offer.CardTypes.ToLower().Contains(cardFilter.ToLower())).ToList();
                }

                // now remove the ones from the user in the join table
                var allCardLinkedOfferCardList = (from i in database.Table<JoinCardLinkedOfferCard>()
                    select i).ToList();

                // The join table is loaded once and checked in memory for each offer. Links from
                // any card count, not only one card.
                var unlinkedOffers = offers.Where(offer => !allCardLinkedOfferCardList.Any(link => link.CardLinkedOfferId == offer.Id)).ToList();

                tempList.AddRange(unlinkedOffers);

                // now add the cards that weren't added previously cause of join table record
                var linkedOffers = offers.Where(offer => allCardLinkedOfferCardList.Any(link => link.CardLinkedOfferId == offer.Id)).ToList();

                // Each linked offer costs up to two more queries inside the lock.
                foreach (var offerWithCardLink in linkedOffers) {
                    var linkCardOfferRecords = database.Table<JoinCardLinkedOfferCard> ()
                                                       .Where (x => x.CardLinkedOfferId == offerWithCardLink.Id && (x.Status == STATUS_PENDING || x.Status == STATUS_ACTIVATED))
                                                       .ToList ();

                    // Any pending or activated link hides the offer. Only Status decides this;
                    // ActivationExpirationDate is not checked.
                    if (linkCardOfferRecords != null && linkCardOfferRecords.Count () > 0) {
                        continue;
                    }

                    var redeemedOrRedeemingRecords = database.Table<JoinCardLinkedOfferCard> ()
                                                             .Where (x => x.CardLinkedOfferId == offerWithCardLink.Id && x.Status == STATUS_REDEEMED)
                                                             .OrderBy(x => x.RedeemedDate)
                                                             .ToList ();

                    // Starts as true, so an offer whose links are only cancelled, or redeemed
                    // within the limits, shows again.
                    bool found = true;
                    if (redeemedOrRedeemingRecords != null && redeemedOrRedeemingRecords.Count > 0) {
                        // Rows are ordered by RedeemedDate ascending, so Last is the newest
                        // redemption. If that row has no date, daysSinceRedeem stays 0 and any
                        // non-zero CompletionRate hides the offer. The cast truncates, so 6.9 days
                        // counts as 6.
                        int daysSinceRedeem = 0;
                        if (redeemedOrRedeemingRecords.Last ().RedeemedDate.HasValue) {
                            DateTime last = redeemedOrRedeemingRecords.Last ().RedeemedDate.Value;
                            daysSinceRedeem = (int)(DateTime.UtcNow - last).TotalDays;
                        }

                        // Neither check reads the loop variable, so the first pass decides the
                        // outcome; the list is known to be non-empty here.
                        foreach (var redemption in redeemedOrRedeemingRecords) {
                            // A CompletionCap of 0 means no cap. With a cap of 2 and two redeemed
                            // rows, 2 >= 2 hides the offer.
                            if (offerWithCardLink.CompletionCap != 0) {
                                int count = redeemedOrRedeemingRecords.Count();
                                if (count >= offerWithCardLink.CompletionCap) {
                                    found = false;
                                    break;
                                }
                            }
                            // CompletionRate acts as a cool-down in days. Redeemed 3 days ago with
                            // a rate of 7 gives 3 < 7, so the offer is hidden; from day 7 it shows
                            // again.
                            if (offerWithCardLink.CompletionRate != 0 && daysSinceRedeem < offerWithCardLink.CompletionRate) {
                                found = false;
                                break;
                            }
                        }
                    }
                    if (found) {
                        tempList.Add (offerWithCardLink);
                    }
                }
                return tempList.OrderBy (x => x.Order).ToList();
            }
        }
        /// <summary>
        /// Yields one row per pending join record, so an offer pending on two cards appears twice.
        /// A null ActivationExpirationDate counts as not expired. The parameter is in ticks,
        /// matching a column stored as ticks. Columns left out of the select, such as Order, keep
        /// their default values on the returned objects.
        /// </summary>
        public List<CardLinkedOffer> GetCardLinkedOffersPending() {
            lock (locker) {
                var items = database.Query<CardLinkedOffer> ("select CO.Id, CO.ImageUrl, CO.ExpiryDate, CO.Title, CO.FinePrint1, CO.FinePrint2, CO.RewardsCents, CO.RewardsPercentage, CO.CompletionCap, CO.CompletionRate, CO.CardTypes from CardLinkedOffer CO inner join JoinCardLinkedOfferCard JC on CO.Id = JC.CardLinkedOfferId" +
                    " where JC.Status = ? and (JC.ActivationExpirationDate > ? or JC.ActivationExpirationDate is null)", STATUS_PENDING, DateTime.UtcNow.Ticks);
                return items.ToList ();
            }
        }

        /// <summary>
        /// Unlike the pending query, a null ActivationExpirationDate fails the comparison, so
        /// activated links without an expiry are excluded.
        /// </summary>
        public List<CardLinkedOffer> GetCardLinkedOffersActivated() {
            lock (locker) {
                var items = database.Query<CardLinkedOffer> ("select CO.Id, CO.ImageUrl, CO.ExpiryDate, CO.Title, CO.FinePrint1, CO.FinePrint2, CO.RewardsCents, CO.RewardsPercentage, CO.CompletionCap, CO.CompletionRate, CO.CardTypes from CardLinkedOffer CO inner join JoinCardLinkedOfferCard JC on CO.Id = JC.CardLinkedOfferId" +
                    " where JC.Status = ? and JC.ActivationExpirationDate > ?", STATUS_ACTIVATED, DateTime.UtcNow.Ticks);
                return items.ToList ();
            }
        }

        /// <summary>
        /// No date filter: every redeemed link is returned, one row per join record.
        /// </summary>
        public List<CardLinkedOffer> GetCardLinkedOffersRedeemed() {
            lock (locker) {
                var items = database.Query<CardLinkedOffer> ("select CO.Id, CO.ImageUrl, CO.ExpiryDate, CO.Title, CO.FinePrint1, CO.FinePrint2, CO.RewardsCents, CO.RewardsPercentage, CO.CompletionCap, CO.CompletionRate, CO.CardTypes from CardLinkedOffer CO inner join JoinCardLinkedOfferCard JC on CO.Id = JC.CardLinkedOfferId" +
                    " where JC.Status = ?", STATUS_REDEEMED);
                return items.ToList ();
            }
        }

        /// <summary>
        /// Combines cancelled links with pending and activated links whose activation has expired.
        /// An expiry exactly equal to now matches neither this method nor the pending or activated
        /// ones. A pending link with no expiry never lands here. An offer matching more than one
        /// query appears once per match.
        /// </summary>
        public List<CardLinkedOffer> GetCardLinkedOffersCancelled() {
            lock (locker) {
                var itemsCancelled = database.Query<CardLinkedOffer> ("select CO.Id, CO.ImageUrl, CO.ExpiryDate, CO.Title, CO.FinePrint1, CO.FinePrint2, CO.RewardsCents, CO.RewardsPercentage, CO.CompletionCap, CO.CompletionRate, CO.CardTypes from CardLinkedOffer CO inner join JoinCardLinkedOfferCard JC on CO.Id = JC.CardLinkedOfferId" +
                    " where JC.Status = ?", STATUS_CANCELLED);
                var itemsPendingExpired = database.Query<CardLinkedOffer> ("select CO.Id, CO.ImageUrl, CO.ExpiryDate, CO.Title, CO.FinePrint1, CO.FinePrint2, CO.RewardsCents, CO.RewardsPercentage, CO.CompletionCap, CO.CompletionRate, CO.CardTypes from CardLinkedOffer CO inner join JoinCardLinkedOfferCard JC on CO.Id = JC.CardLinkedOfferId" +
                    " where JC.Status = ? and JC.ActivationExpirationDate < ?", STATUS_PENDING, DateTime.UtcNow.Ticks);
                var itemsActivatedExpired = database.Query<CardLinkedOffer> ("select CO.Id, CO.ImageUrl, CO.ExpiryDate, CO.Title, CO.FinePrint1, CO.FinePrint2, CO.RewardsCents, CO.RewardsPercentage, CO.CompletionCap, CO.CompletionRate, CO.CardTypes from CardLinkedOffer CO inner join JoinCardLinkedOfferCard JC on CO.Id = JC.CardLinkedOfferId" +
                    " where JC.Status = ? and JC.ActivationExpirationDate < ?", STATUS_ACTIVATED, DateTime.UtcNow.Ticks);
                var combined = new List<CardLinkedOffer>();
                combined.AddRange (itemsCancelled);
                combined.AddRange (itemsPendingExpired);
                combined.AddRange (itemsActivatedExpired);
                return combined;
            }
        }

        /// <summary>
        /// Returns null when no offer has that Id.
        /// </summary>
        public CardLinkedOffer GetCardLinkedOffer(string id) {
            lock (locker) {
                return database.Table<CardLinkedOffer>().FirstOrDefault(x => x.Id == id);
            }
        }

        /// <summary>
        /// Lowercases CardTypes before storing. A null CardTypes throws before anything is
        /// inserted.
        /// </summary>
        public int AddCardLinkedOffer(CardLinkedOffer item) {
            lock (locker) {
                item.CardTypes = item.CardTypes.ToLower ();
                return database.Insert (item);
            }
        }

        /// <summary>
        /// Matches by primary key.
        /// </summary>
        public int UpdateCardLinkedOffer(CardLinkedOffer item) {
            lock (locker) {
                return database.Update (item);
            }
        }

        /// <summary>
        /// Returns -1 for a null item, which a row count can never be.
        /// </summary>
        public int MarkCardLinkedOfferAsExpired(CardLinkedOffer item) {
            if (item == null) {
                return -1;
            }
            lock (locker) {
                // The offer is expired by setting ExpiryDate to now rather than deleting it.
                // GetCardLinkedOffers hides it, as it hides any offer with less than an hour left.
                item.ExpiryDate = DateTime.UtcNow;
                return database.Update (item);
            }
        }

        /// <summary>
        /// Returns -1 when the id is null or no stored offer has it; otherwise returns the update
        /// result.
        /// </summary>
        public int MarkCardLinkedOfferAsExpired(string offer_id) {
            if (offer_id == null) {
                return -1;
            }
            CardLinkedOffer item = GetCardLinkedOffer (offer_id);
            if (item == null) {
                return -1;
            }
            return MarkCardLinkedOfferAsExpired (item);
        }

        /// <summary>
        /// Only the offer row is removed. Its JoinCardLinkedOfferCard rows stay, and the joined
        /// status queries stop returning it because its offer row is gone.
        /// </summary>
        public void DeleteCardLinkedOffer (CardLinkedOffer item) {
            lock (locker) {
                database.BeginTransaction ();
                database.Execute ("DELETE FROM CardLinkedOffer WHERE Id=?", item.Id);
                database.Commit ();
            }
        }

        public void DeleteCardLinkedOffer (string id) {
            lock (locker) {
                database.BeginTransaction ();
                database.Execute ("DELETE FROM CardLinkedOffer WHERE Id=?", id);
                database.Commit ();
            }
        }

        /// <summary>
        /// Removes every offer but leaves join rows and cards untouched.
        /// </summary>
        public void ClearCardLinkedOffer () {
            lock (locker) {
                database.BeginTransaction ();
                database.Execute ("DELETE FROM CardLinkedOffer");
                database.Commit ();
            }
        }

        /// <summary>
        /// Only notifies observers; callers raise it after changing offers themselves.
        /// </summary>
        public void CardLinkedDataChanged() {
            if (CardLinkedOffersChangedObservers != null) {
                CardLinkedOffersChangedObservers ();
            }
        }

        public List<Card> GetCards() {
            lock (locker) {
                var items = from i in database.Table<Card>()
                            select i;
                return items.ToList();
            }
        }

        /// <summary>
        /// Returns null when no card has the token.
        /// </summary>
        public Card GetCard(string token) {
            lock (locker) {
                return database.Table<Card> ().FirstOrDefault(x => x.Token == token);
            }
        }

        /// <summary>
        /// Observers run after the lock is released, so a slow handler doesn't block other threads'
        /// database calls.
        /// </summary>
        public int AddCard(Card item) {
            int result = -1;
            lock (locker) {
                result = database.Insert (item);
            }
            if (CardDataChangedObservers != null) {
                CardDataChangedObservers ();
            }
            return result;
        }

        public int UpdateCard(Card item) {
            int result = -1;
            lock (locker) {
                result = database.Update (item);
            }
            if (CardDataChangedObservers != null) {
                CardDataChangedObservers ();
            }
            return result;
        }

        /// <summary>
        /// Deletes the card and cancels its links in one transaction. Those offers then appear in
        /// GetCardLinkedOffersCancelled, and show in GetCardLinkedOffers again unless another card
        /// holds a pending or activated link.
        /// </summary>
        public void DeleteCard(string token) {
            lock (locker) {
                database.BeginTransaction();
                database.Execute ("DELETE FROM Card WHERE Token=?", token);
                database.Execute ("UPDATE JoinCardLinkedOfferCard SET Status='" + STATUS_CANCELLED + "' WHERE CardToken=?", token);
                database.Commit ();
            }
            if (CardDataChangedObservers != null) {
                CardDataChangedObservers ();
            }
        }

        /// <summary>
        /// Unlike DeleteCard, this leaves the join rows' statuses as they are.
        /// </summary>
        public void ClearCards() {
            lock (locker) {
                database.BeginTransaction();
                database.Execute ("DELETE FROM Card");
                database.Commit ();
            }
            if (CardDataChangedObservers != null) {
                CardDataChangedObservers ();
            }
        }

        /// <summary>
        /// Records that one more card is expected and opens a one-day window, during which
        /// GetExpectedNumberOfCards trusts this count over the card table.
        /// </summary>
        public void IncrementCardTracker() {
            lock (locker) {
                var cardTracker = database.Table<CardTracker> ().FirstOrDefault(x => x.Id == 1);
                cardTracker.ExpectedNumberOfCards++;
                cardTracker.DateToExpireWaiting = DateTime.UtcNow.AddDays(1);
                database.Update (cardTracker);
            }
        }

        /// <summary>
        /// Leaves the waiting window unchanged, and the count has no lower bound.
        /// </summary>
        public void DecrementCardTracker() {
            lock (locker) {
                var cardTracker = database.Table<CardTracker> ().FirstOrDefault(x => x.Id == 1);
                cardTracker.ExpectedNumberOfCards--;
                database.Update (cardTracker);
            }
        }

        /// <summary>
        /// Once the window has passed, the count is reset to the real number of cards and saved.
        /// For example, an increment at noon with 2 stored cards raises the count to 3; until noon
        /// the next day this returns 3, and after that it returns 2.
        /// </summary>
        public int GetExpectedNumberOfCards() {
            lock (locker) {
                var cardTracker = database.Table<CardTracker> ().FirstOrDefault(x => x.Id == 1);
                if (DateTime.UtcNow > cardTracker.DateToExpireWaiting) {
                    var items = from i in database.Table<Card>()
                                select i;
                    cardTracker.ExpectedNumberOfCards = items.Count ();
                    database.Update (cardTracker);
                }
                return cardTracker.ExpectedNumberOfCards;
            }
        }

        /// <summary>
        /// Syncs the count with the card table at once, whatever the window; DateToExpireWaiting is
        /// left as it was.
        /// </summary>
        public void ResetExpectedNumberOfCards() {
            lock (locker) {
                var cardTracker = database.Table<CardTracker> ().FirstOrDefault(x => x.Id == 1);
                var items = from i in database.Table<Card>()
                    select i;
                cardTracker.ExpectedNumberOfCards = items.Count ();
                database.Update (cardTracker);
            }
        }

        public List<JoinCardLinkedOfferCard> GetJoinCardLinkedOfferCards() {
            lock (locker) {
                var items = from i in database.Table<JoinCardLinkedOfferCard>()
                            select i;
                return items.ToList();
            }
        }

        /// <summary>
        /// Returns the first link for this card and offer, or null.
        /// </summary>
        public JoinCardLinkedOfferCard GetJoinCardLinkedOfferCard(string token, string id) {
            lock (locker) {
                return database.Table<JoinCardLinkedOfferCard> ().FirstOrDefault(x => x.CardToken == token && x.CardLinkedOfferId == id);
            }
        }

        /// <summary>
        /// Returns the first link for the card, whatever the offer; which one comes first is not
        /// ordered.
        /// </summary>
        public JoinCardLinkedOfferCard GetJoinCardLinkedOfferCard(string token) {
            lock (locker) {
                return database.Table<JoinCardLinkedOfferCard> ().FirstOrDefault(x => x.CardToken == token);
            }
        }

        public int AddJoinCardLinkedOfferCard(JoinCardLinkedOfferCard item) {
            lock (locker) {
                return database.Insert (item);
            }
        }

        public int UpdateJoinCardLinkedOfferCard(JoinCardLinkedOfferCard item) {
            lock (locker) {
                return database.Update (item);
            }
        }

        /// <summary>
        /// Deletes by the join row's own integer Id, not by card or offer.
        /// </summary>
        public void DeleteJoinCardLinkedOfferCard(int id) {
            lock (locker) {
                database.BeginTransaction();
                database.Execute("DELETE FROM JoinCardLinkedOfferCard WHERE Id='" + id + "'");
                database.Commit();
            }
        }

        /// <summary>
        /// Removes every link for the card in one delete statement, without touching the card row.
        /// </summary>
        public void DeleteJoinCardLinkedOfferCard(string token) {
            lock (locker) {
                database.Table<JoinCardLinkedOfferCard>().Delete(x => x.CardToken == token);
            }
        }

        public void ClearJoinCardLinkedOfferCard () {
            lock (locker) {
                database.BeginTransaction ();
                database.Execute ("DELETE FROM JoinCardLinkedOfferCard");
                database.Commit ();
            }
        }

        /// <summary>
        /// Returns the first row; after Init this is the seeded row.
        /// </summary>
        public Settings GetSettings()
        {
            lock (locker) {
                return database.Table<Settings>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Updates by primary key and never inserts, so the row must already exist.
        /// </summary>
        public void SaveSettings (Settings item) {
            lock (locker) {
                database.Update (item);
            }
        }

        /// <summary>
        /// Only relays the offers to observers; nothing is stored.
        /// </summary>
        public void AffiliateOffersReceived(List<AffiliateOffer> offers) {
            if (AffiliateOffersReceivedObservers != null) {
                AffiliateOffersReceivedObservers (offers);
            }
        }

        public List<AffiliateDivision> GetAffiliateDivisions() {
            lock (locker) {
                var items = from i in database.Table<AffiliateDivision>()
                    select i;
                return items.ToList();
            }
        }

        /// <summary>
        /// Returns null when no division has that Id.
        /// </summary>
        public AffiliateDivision GetAffiliateDivision(string id) {
            lock (locker) {
                return database.Table<AffiliateDivision>().FirstOrDefault(x => x.Id == id);
            }
        }

        public int AddAffiliateDivision(AffiliateDivision item) {
            lock (locker) {
                return database.Insert (item);
            }
        }

        public int UpdateAffiliateDivision(AffiliateDivision item) {
            lock (locker) {
                return database.Update (item);
            }
        }

        public void DeleteAffiliateDivision(string id) {
            lock (locker) {
                database.BeginTransaction ();
                database.Execute ("DELETE FROM AffiliateDivision WHERE Id=?", id);
                database.Commit ();
            }
        }

        public List<AffiliateCategory> GetAffiliateCategories() {
            lock (locker) {
                var items = from i in database.Table<AffiliateCategory>()
                    select i;
                return items.ToList();
            }
        }

        /// <summary>
        /// Replaces every category inside one transaction, so readers see the old set or the new
        /// one, never a mix. A null list is ignored, while an empty list clears the table.
        /// </summary>
        public void UpdateAffiliateCategories(List<AffiliateCategory> categories) {
            if (categories == null) {
                return;
            }
            lock (locker) {
                database.RunInTransaction (() => {
                    database.DeleteAll<AffiliateCategory> ();
                    database.InsertAll (categories);
                });
            }
        }

        /// <summary>
        /// Concatenates each category's subcategories in table order; duplicates across categories
        /// are kept.
        /// </summary>
        public List<String> GetAllAffiliateSubCategories()
        {
            lock (locker) {
                var items = from i in database.Table<AffiliateCategory> ()
                    select i;
                List<AffiliateCategory> list = items.ToList ();
                List<String> result = new List<String> ();
                foreach (var category in list) {
                    result.AddRange (category.GetListOfSubCategories ());
                }
                return result;
            }
        }

        public List<Saving> GetSavings()
        {
            lock (locker) {
                var items = from i in database.Table<Saving> ()
                    select i;
                return items.ToList ();
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on Category.
        /// </summary>
        public List<Saving> GetSavings(string category)
        {
            lock (locker) {
                return database.Table<Saving>().Where(i => i.Category == category ).ToList();
            }
        }

        /// <summary>
        /// A saving is keyed by category plus cycle start; this returns null when none matches
        /// exactly.
        /// </summary>
        public Saving GetSaving(DateTime cycleFrom, string category)
        {
            lock (locker) {
                return database.Table<Saving>().FirstOrDefault(x => x.Category == category && x.SaveCycleFrom == cycleFrom);
            }
        }

        /// <summary>
        /// Used only by UpdateOrAddSavings, inside its lock.
        /// </summary>
        private Saving GetSaving(Saving other)
        {
            lock (locker) {
                return database.Table<Saving>().FirstOrDefault(x => x.Category == other.Category && x.SaveCycleFrom == other.SaveCycleFrom);
            }
        }

        /// <summary>
        /// A saving is identified by Category plus SaveCycleFrom. A match is updated in place
        /// through UpdateFrom, otherwise the value is inserted. The lookup runs under the same
        /// lock, so two saves of one cycle can't both insert.
        /// </summary>
        public void UpdateOrAddSavings(Saving value)
        {
            lock (locker) {
                Saving currEntry = GetSaving (value);
                if (currEntry == null) {
                    database.Insert (value);
                } else {
                    currEntry.UpdateFrom (value);
                    database.Update (currEntry);
                }
            }
            // Raised outside the lock, after either the insert or the update.
            if (SavingsChangedObservers != null) {
                SavingsChangedObservers ();
            }
        }

        /// <summary>
        /// Sums TotalSavedCents over every stored saving, in all categories and cycles.
        /// </summary>
        public int GetTotalSavings()
        {
            List<Saving> items = GetSavings ();
            int savings = 0;
            foreach (Saving item in items) {
                savings += item.TotalSavedCents;
            }
            return savings;
        }

        /// <summary>
        /// earningsEndDate is a Windows file time, counted in 100-nanosecond units since 1601 UTC.
        /// Only savings whose SaveCycleTo equals that instant exactly are summed. All rows are
        /// loaded before filtering.
        /// </summary>
        public int GetCurrentBillCycleSavings(long earningsEndDate)
        {
            DateTime dt = DateTime.FromFileTimeUtc(earningsEndDate);
            lock (locker) {
                var items = from i in database.Table<Saving> ()
                    select i;
                List<Saving> data = items.Where (x => x.SaveCycleTo == dt).ToList ();
                int savings = 0;
                foreach (Saving item in data) {
                    savings += item.TotalSavedCents;
                }
                return savings;
            }
        }

        /// <summary>
        /// Returns the first match for the category and cycle end, or 0 when none exists.
        /// </summary>
        public int GetCurrentBillCycleSavings(long earningsEndDate, String category)
        {
            DateTime dt = DateTime.FromFileTimeUtc(earningsEndDate);
            lock (locker) {
                Saving data = database.Table<Saving> ().FirstOrDefault (x => x.Category == category && x.SaveCycleTo == dt);
                if (data != null) {
                    return data.TotalSavedCents;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the first row; after Init this is the seeded row.
        /// </summary>
        public UIData GetUIData()
        {
            lock (locker) {
                return database.Table<UIData>().FirstOrDefault();
            }
        }

        public void SaveUIData (UIData item) {
            lock (locker) {
                database.Update (item);
            }
        }

        /// <summary>
        /// Stamps the current UTC time on the UIData row and leaves the row's other fields
        /// unchanged.
        /// </summary>
        public void UpdateOfferLastFetched() {
            lock (locker) {
                var item = database.Table<UIData> ().FirstOrDefault ();
                item.OfferLastFetched = DateTime.UtcNow;
                database.Update (item);
            }
        }

        /// <summary>
        /// Saves the division name and coordinates together with the UTC time they were fetched.
        /// </summary>
        public void UpdateDivision(String name, double lat, double lng) {
            lock (locker) {
                var item = database.Table<UIData> ().FirstOrDefault ();
                item.LocationLastFetched = DateTime.UtcNow;
                item.DivisionName = name;
                item.Lat = lat;
                item.Lng = lng;
                database.Update (item);
            }
        }

        /// <summary>
        /// Stores both values together, so a null subcategory replaces any earlier one.
        /// </summary>
        public void UpdateCategory(String category, String subcategory) {
            lock (locker) {
                var item = database.Table<UIData> ().FirstOrDefault ();
                item.AffilateCategory = category;
                item.AffiliateSubCategory = subcategory;
                database.Update (item);
            }
        }

        /// <summary>
        /// Stores the selected card type, which can be passed later as the GetCardLinkedOffers
        /// filter.
        /// </summary>
        public void UpdateCardType(String type) {
            lock (locker) {
                var item = database.Table<UIData> ().FirstOrDefault ();
                item.CardType = type;
                database.Update (item);
            }
        }
    }
}
