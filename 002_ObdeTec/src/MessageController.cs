/*
 * Keeps the local Shop & Save store in step with the remote messaging service through one shared
 * controller. Every service call first builds credentials with GetUserNamePassword, which reads
 * the stored user id and uses the crypto, so Init must have run before any such call. GetMessages
 * claims its category mask, fetches, and passes the reply to StoreMessages, which sorts each
 * message by type into settings, cards, offers, savings and affiliate data. CreateCustomerProfile,
 * EnrollInOffer and DeleteCard each do one thing at the service and then mirror the result in
 * ShopAndSaveDatabase.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObdeTec.Messaging;
using ObdeTec.ShopAndSave;
using pelsarel;

namespace ObdeTec.Messaging
{
    /// <summary>
    /// The message types of the service's messages call, one for each category that
    /// Messages.Get asks for.
    /// </summary>
    public static class MessageTypes
    {
        /// <summary>
        /// StoreMessages compares each message's Type with these constants by exact, case-sensitive
        /// match. A message whose type is not listed here is skipped without error.
        /// </summary>
        public const string Settings = "settings";
        public const string Cards = "cards";
        public const string CardLinkedOffer = "cardlinkedoffer";
        public const string Savings = "savings";
        public const string AffiliateCategories = "affiliatecategories";
        public const string AffiliateDivisions = "affiliatedivisions";
        public const string AffiliateOffer = "affiliateoffer";
    }
}

namespace ObdeTec
{
    /// <summary>
    /// Talks to the Shop &amp; Save side of the service (pelsarel.Messages) for the registered
    /// user and keeps what it answers in ShopAndSaveDatabase. The user is known by the user id
    /// from registration and the phone number encrypted with the crypto given to Init.
    /// </summary>
    public class MessageController
    {
        /// <summary>
        /// Lock object for the double-checked creation in Instance.
        /// </summary>
        private static object syncRoot = new object();
        private static MessageController instance;

        private ICrypto crypto;
        /// <summary>
        /// Category masks whose fetch is still in flight. The whole uint mask is the key, so
        /// fetches of overlapping but different masks, such as 3 and 1, can still run at the same
        /// time.
        /// </summary>
        private readonly HashSet<uint> running = new HashSet<uint>();

        /// <summary>
        /// The unlocked check avoids taking the lock once the instance exists. The second check,
        /// inside the lock, stops two threads that both saw null from creating two controllers.
        /// </summary>
        public static MessageController Instance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new MessageController();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Must run before anything that builds credentials, because EncryptedPhoneNumber uses
        /// crypto without a null check. Calling it again replaces the crypto for later calls.
        /// </summary>
        public void Init(ICrypto crypto)
        {
            this.crypto = crypto;
        }

        /// <summary>
        /// Password for the service: the phone number's text as UTF-8 bytes, encrypted, then
        /// Base64-encoded so that it can travel as a string.
        /// </summary>
        private string EncryptedPhoneNumber()
        {
            byte[] data = crypto.Encrypt(Encoding.UTF8.GetBytes(App.PhoneNumber.ToString()));
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reads the user id fresh from the settings on each call, so a profile created later is
        /// picked up straight away.
        /// </summary>
        public void GetUserNamePassword(out string username, out string password)
        {
            username = ShopAndSaveDatabase.Instance().GetSettings().UserId;
            password = EncryptedPhoneNumber();
        }

        /// <summary>
        /// Registers this phone number with the service and keeps the user id and uuid it gets
        /// in the Shop &amp; Save settings.
        /// </summary>
        public async Task<bool> CreateCustomerProfile()
        {
            // A null reply counts as failure and nothing is stored. Exceptions from the call are
            // not caught here and reach the caller.
            Messages.ProfileCreated created = await Messages.RegisterNewProfile(EncryptedPhoneNumber());
            if (created == null)
            {
                return false;
            }
            // Read-modify-write of the stored settings: only the user id and uuid change, and
            // everything else already saved is kept.
            var settings = ShopAndSaveDatabase.Instance().GetSettings();
            settings.UserId = created.UserId;
            settings.UserUuid = created.UserUUID;
            ShopAndSaveDatabase.Instance().SaveSettings(settings);
            return true;
        }

        /// <summary>
        /// Fetches the messages of the given categories (Messages.Category* flags) and stores
        /// each one by its type. A fetch of the same categories that is still running makes this
        /// throw RequestAlreadyRunningException.
        /// </summary>
        public async Task GetMessages(uint categories, DateTime? since = null, long skip = 0, long take = 0, double? lat = null, double? lng = null, string category = null, string subCategory = null)
        {
            // The mask is claimed under the lock before any await, so a second call for the same
            // mask throws before reaching the service. The try starts only after the claim
            // succeeds, so a call that is refused never releases the first caller's claim.
            lock (running)
            {
                if (!running.Add(categories))
                {
                    throw new RequestAlreadyRunningException();
                }
            }
            try
            {
                string username;
                string password;
                GetUserNamePassword(out username, out password);
                Messages.MessagesReply reply = await Messages.Get(username, password, lat, lng, categories, since, skip, take, category, subCategory);
                StoreMessages(categories, reply);
            }
            finally
            {
                // Runs after success and after any failure, whether in the service call or while
                // storing, so the same mask can be fetched again.
                lock (running)
                {
                    running.Remove(categories);
                }
            }
        }

        /// <summary>
        /// Walks the reply in order and handles each message by its type. Affiliate categories and
        /// affiliate offers are gathered during the loop and written once afterwards, while all
        /// other types are written as they come. A null message list counts as empty.
        /// </summary>
        private void StoreMessages(uint categories, Messages.MessagesReply reply)
        {
            var db = ShopAndSaveDatabase.Instance();
            var affiliateCategories = new List<AffiliateCategory>();
            var affiliateOffers = new List<AffiliateOffer>();
            // Position among card linked offers only. The first such message gets Order 0 and the
            // next gets 1, whatever messages of other types come between them.
            int order = 0;

            foreach (Messages.Message message in reply.Messages ?? new List<Messages.Message>())
            {
                // The content is turned into a JToken first, so each branch can read it as the
                // type it expects.
                JToken content = JToken.FromObject(message.Content);
                switch (message.Type)
                {
                    case MessageTypes.Settings:
                        Settings settings = db.GetSettings();
                        using (JsonReader reader = content.CreateReader())
                        {
                            // Populate writes onto the stored settings only the properties present
                            // in the message, so settings the message leaves out keep their saved
                            // values.
                            JsonSerializer.CreateDefault().Populate(reader, settings);
                        }
                        db.SaveSettings(settings);
                        break;
                    case MessageTypes.Cards:
                        // The message holds every card of the user.
                        db.ClearCards();
                        // A null card list leaves no cards stored, because the cards were already
                        // cleared above.
                        foreach (Card card in content.ToObject<CardList>().Cards ?? new List<Card>())
                        {
                            db.AddCard(card);
                        }
                        break;
                    case MessageTypes.CardLinkedOffer:
                        var offer = content.ToObject<CardLinkedOffer>();
                        offer.Order = order++;
                        // The offer is added or updated by its id. In either case its Order comes
                        // from this reply.
                        if (db.GetCardLinkedOffer(offer.Id) == null)
                        {
                            db.AddCardLinkedOffer(offer);
                        }
                        else
                        {
                            db.UpdateCardLinkedOffer(offer);
                        }
                        // Each card link gets the offer's id before it is stored, because
                        // StoreJoinCardLinkedOfferCard finds existing links by card token and
                        // offer id.
                        foreach (JoinCardLinkedOfferCard join in offer.Cards ?? new List<JoinCardLinkedOfferCard>())
                        {
                            join.CardLinkedOfferId = offer.Id;
                            StoreJoinCardLinkedOfferCard(join);
                        }
                        break;
                    case MessageTypes.Savings:
                        var savings = content.ToObject<Saving.SavingsList>();
                        StoreSavings(savings.CardLinkedOffers, "cardLinkedOffers");
                        StoreSavings(savings.AffiliateOffers, "affiliateOffers");
                        break;
                    case MessageTypes.AffiliateCategories:
                        // Collected rather than stored one at a time, so UpdateAffiliateCategories
                        // gets every category from this reply in a single call.
                        affiliateCategories.Add(new AffiliateCategory(content.ToObject<AffiliateCategory.JsonReply>()));
                        break;
                    case MessageTypes.AffiliateDivisions:
                        var division = content.ToObject<AffiliateDivision>();
                        // An existing division takes the new values through Assign, and the stored
                        // object is what gets saved. A new division is added as received.
                        var stored = db.GetAffiliateDivision(division.Id);
                        if (stored == null)
                        {
                            db.AddAffiliateDivision(division);
                        }
                        else
                        {
                            stored.Assign(division);
                            db.UpdateAffiliateDivision(stored);
                        }
                        break;
                    case MessageTypes.AffiliateOffer:
                        affiliateOffers.Add(content.ToObject<AffiliateOffer>());
                        break;
                }
            }

            // Only a non-empty list is passed on, so a reply without affiliate categories leaves
            // the stored ones as they are.
            if (affiliateCategories.Count > 0)
            {
                db.UpdateAffiliateCategories(affiliateCategories);
            }
            // These steps depend on the requested mask, not on the reply. Asking for card linked
            // offers records the fetch time and calls CardLinkedDataChanged even when no offer
            // came back.
            if ((categories & Messages.CategoryCardLinkedOffers) != 0)
            {
                db.UpdateOfferLastFetched();
                db.CardLinkedDataChanged();
            }
            // In the same way, asking for affiliate offers always hands over the collected list,
            // even an empty one.
            if ((categories & Messages.CategoryAffiliateOffers) != 0)
            {
                db.AffiliateOffersReceived(affiliateOffers);
            }
        }

        /// <summary>
        /// Tags each saving with the name of the list it came from, then adds or updates it. A null
        /// list stores nothing.
        /// </summary>
        private void StoreSavings(List<Saving> savings, string category)
        {
            foreach (Saving saving in savings ?? new List<Saving>())
            {
                saving.Category = category;
                ShopAndSaveDatabase.Instance().UpdateOrAddSavings(saving);
            }
        }

        /// <summary>
        /// Links are matched by card token and offer id. On a match the new link takes the stored
        /// row's Id, so the update replaces that row instead of adding a second one.
        /// </summary>
        private void StoreJoinCardLinkedOfferCard(JoinCardLinkedOfferCard join)
        {
            var db = ShopAndSaveDatabase.Instance();
            var stored = db.GetJoinCardLinkedOfferCard(join.CardToken, join.CardLinkedOfferId);
            if (stored == null)
            {
                db.AddJoinCardLinkedOfferCard(join);
            }
            else
            {
                join.Id = stored.Id;
                db.UpdateJoinCardLinkedOfferCard(join);
            }
        }

        /// <summary>
        /// Enrolls the card in the offer; the service's answer is kept as the card's link to the
        /// offer and returned. An offer the service no longer takes is marked expired here.
        /// </summary>
        public async Task<JoinCardLinkedOfferCard> EnrollInOffer(string token, string offerId)
        {
            string username;
            string password;
            GetUserNamePassword(out username, out password);
            JoinCardLinkedOfferCard join;
            try
            {
                join = await Messages.EnrollInAnOffer<JoinCardLinkedOfferCard>(username, password, offerId, token);
            }
            catch (BaseException e) when (e is OfferHasExpiredException || e is OfferIsNotLiveException)
            {
                // Reached only for the two offer failures named in the filter. The offer is marked
                // expired and the change is signalled, then throw; passes the original exception
                // on. Any other failure reaches the caller with nothing stored.
                ShopAndSaveDatabase.Instance().MarkCardLinkedOfferAsExpired(offerId);
                ShopAndSaveDatabase.Instance().CardLinkedDataChanged();
                throw;
            }
            // A null reply is returned as it is, and nothing is stored.
            if (join != null)
            {
                // The link is filed under the offer id that was asked for, whatever the reply
                // carries.
                join.CardLinkedOfferId = offerId;
                StoreJoinCardLinkedOfferCard(join);
                ShopAndSaveDatabase.Instance().CardLinkedDataChanged();
            }
            return join;
        }

        /// <summary>
        /// Removes the card at the service, then here.
        /// </summary>
        public async Task<bool> DeleteCard(string token)
        {
            string username;
            string password;
            GetUserNamePassword(out username, out password);
            // The local card is removed only when the service reports the delete as done. On
            // false, the card stays stored here.
            bool deleted = await Messages.Delete(username, password, token);
            if (deleted)
            {
                ShopAndSaveDatabase.Instance().DeleteCard(token);
            }
            return deleted;
        }
    }
}
