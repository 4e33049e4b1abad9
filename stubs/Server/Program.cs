// Stand-in for the app's backend, which can't be had: a small ASP.NET Core app with the endpoints
// that 004_BririNix, the app's metrics post and the lock screen's weather call use, answering
// from its own state (Store.cs) and its seed data (seed.json). Long dates are Windows file times.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ObdeTec.Server
{
    public class Program
    {
        static readonly string[] Categories = { "settings", "cards", "cardlinkedoffer", "savings", "affiliatecategories", "affiliatedivisions", "affiliateoffer" };

        Store store;
        string appKey, secret, analyticsKey;

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the server from its settings: --urls, or OBDETEC_SERVER_PORT (default 5080) on
        /// 127.0.0.1; OBDETEC_SERVER_DATA, the folder of its state file (unset: memory only); the
        /// header values it expects, OBDETEC_SERVER_APP_KEY, OBDETEC_SERVER_SECRET and
        /// OBDETEC_SERVER_ANALYTICS_KEY. Settings come from the environment or as --NAME=value.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            IConfiguration config = builder.Configuration;
            if (config["urls"] == null)
                builder.WebHost.UseUrls("http://127.0.0.1:" + (config["OBDETEC_SERVER_PORT"] ?? "5080"));
            var server = new Program();
            server.appKey = config["OBDETEC_SERVER_APP_KEY"] ?? "YOUR_APPLICATION_KEY";
            server.secret = config["OBDETEC_SERVER_SECRET"] ?? "YOUR_ENCODED_MASTER_KEY";
            server.analyticsKey = config["OBDETEC_SERVER_ANALYTICS_KEY"] ?? "YOUR_ANALYTICS_API_KEY";
            server.store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"), config["OBDETEC_SERVER_DATA"]);
            builder.Services.AddSingleton(server.store);
            var app = builder.Build();
            server.Map(app);
            return app;
        }

        void Map(WebApplication app)
        {
            app.Use(async (ctx, next) =>
            {
                if (Allowed(ctx))
                    await next();
                else
                    await Text(ctx, 401, "unauthorized");
            });

            app.MapGet("/api/pin", Pin);
            app.MapGet("/api/time", Time);
            app.MapGet("/api/rule/all", Rules);
            app.MapGet("/api/profile", GetProfile);
            app.MapMethods("/api/profile", new[] { "PATCH" }, PatchProfile);
            app.MapGet("/api/amounts/all", ctx => AllOf(ctx, Phone(ctx).Amounts));
            app.MapGet("/api/amounts/latest", LatestAmount);
            app.MapGet("/api/amounts/{ts:long}", ctx => OneOf(ctx, Phone(ctx).Amounts, "earningsEndDate", NewAmount));
            app.MapMethods("/api/amounts/{ts:long}", new[] { "PATCH" }, ctx => PatchOne(ctx, Phone(ctx).Amounts, "earningsEndDate", NewAmount));
            app.MapPost("/api/events", PostEvent);
            app.MapGet("/api/limit", GetLimit);
            app.MapMethods("/api/limit", new[] { "PATCH" }, PatchLimit);
            app.MapGet("/api/impressionHistory/all", ctx => AllOf(ctx, Phone(ctx).Impressions));
            app.MapGet("/api/impressionHistory/{ts:long}", ctx => OneOf(ctx, Phone(ctx).Impressions, "date", NewImpression));
            app.MapMethods("/api/impressionHistory/{ts:long}", new[] { "PATCH" }, ctx => PatchOne(ctx, Phone(ctx).Impressions, "date", NewImpression));
            app.MapGet("/api/numberMigrate/get/{phone:long}", ctx => FindMigration(ctx, true));
            app.MapGet("/api/numberMigrate/getany/{phone:long}", ctx => FindMigration(ctx, false));
            app.MapGet("/api/numberMigrate/migratenumber/{id}", MigrateNumber);
            app.MapMethods("/api/numberMigrate/{id}", new[] { "PATCH" }, PatchMigration);
            app.MapPost("/api/v1/users", Register);
            app.MapGet("/api/v1/users/{uid}/messages", Messages);
            app.MapDelete("/api/v1/users/{uid}/cards/{token}", DeleteCard);
            app.MapPost("/api/v1/users/{uid}/cardlinkedoffers/{offer}", Enroll);
            app.MapPost("/api/v1/users/{uid}/pushnotifications/{registration}", PushRegistration);
            app.MapPost("/api/v1/customers/{uid}/details", CustomerDetails);
            app.MapPost("/v1/events", Events);
            app.MapGet("/data/2.5/weather", Weather);
            app.MapGet("/cardlinked/register", CardForm);
            app.MapPost("/cardlinked/register", RegisterCard);
            app.MapGet("/cardlinked", ctx => Html(ctx, 200, "<p>Card registered.</p>"));
        }

        //---------------------------------------------------------------------------------------
        // Headers

        /// <summary>
        /// Every /api call carries the app key and secret; the old API (no /api/v1/) also the phone
        /// and its Basic credentials, phone:(phone+13). The v1 user credentials are checked by the
        /// endpoints, which know the user; the metrics post carries its own key.
        /// </summary>
        bool Allowed(HttpContext ctx)
        {
            string path = ctx.Request.Path.Value;
            var headers = ctx.Request.Headers;
            if (path.StartsWith("/v1/events"))
                return headers["Analytics-API-Key"] == analyticsKey;
            if (!path.StartsWith("/api/"))
                return true;
            if (headers["X-ZUMO-APPLICATION"] != appKey || headers["X-AppSecretCode"] != secret)
                return false;
            if (path.StartsWith("/api/v1/"))
                return true;
            long phone;
            if (!long.TryParse(headers["X-PhoneNumber"], out phone))
                return false;
            string[] basic = Basic(ctx);
            if (basic == null || basic[0] != phone.ToString() || basic[1] != (phone + 13).ToString())
                return false;
            ctx.Items["phone"] = phone;
            return true;
        }

        string[] Basic(HttpContext ctx)
        {
            string auth = ctx.Request.Headers["Authorization"];
            if (auth == null || !auth.StartsWith("Basic "))
                return null;
            try
            {
                string pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6)));
                int colon = pair.IndexOf(':');
                return colon < 0 ? null : new[] { pair.Substring(0, colon), pair.Substring(colon + 1) };
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// The v1 user named in the path, whose Basic credentials must be user_id:encrypted id.
        /// Answers 400 user_not_found or 401 itself and returns null when it can't be used.
        /// </summary>
        async Task<User> V1User(HttpContext ctx)
        {
            User user;
            lock (store)
                store.State.Users.TryGetValue(Route(ctx, "uid"), out user);
            if (user == null)
            {
                await Text(ctx, 400, "user_not_found");
                return null;
            }
            string[] basic = Basic(ctx);
            if (basic == null || basic[0] != user.UserId || basic[1] != user.Enc)
            {
                await Text(ctx, 401, "unauthorized");
                return null;
            }
            return user;
        }

        //---------------------------------------------------------------------------------------
        // Helpers

        Task Json(HttpContext ctx, JsonNode node)
        {
            ctx.Response.ContentType = "application/json; charset=utf-8";
            return ctx.Response.WriteAsync(node == null ? "null" : node.ToJsonString());
        }

        /// <summary>Errors are bare codes, as the client matches the whole body.</summary>
        Task Text(HttpContext ctx, int status, string text)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            return ctx.Response.WriteAsync(text);
        }

        /// <summary>The body's JSON object, sent as it is or as a JSON string holding it; else null.</summary>
        async Task<JsonObject> Parse(HttpContext ctx)
        {
            try
            {
                JsonNode body = JsonNode.Parse(await new StreamReader(ctx.Request.Body).ReadToEndAsync());
                return (body is JsonValue ? JsonNode.Parse((string)body) : body) as JsonObject;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The body's JSON object; answers 400 itself and returns null when there is none.</summary>
        async Task<JsonObject> Body(HttpContext ctx)
        {
            JsonObject body = await Parse(ctx);
            if (body == null)
                await Text(ctx, 400, "bad_request");
            return body;
        }

        string Route(HttpContext ctx, string name)
        {
            return (string)ctx.Request.RouteValues[name];
        }

        long Now()
        {
            return DateTime.UtcNow.ToFileTimeUtc();
        }

        PhoneData Phone(HttpContext ctx)
        {
            lock (store)
                return store.Phone((long)ctx.Items["phone"]);
        }

        /// <summary>Copies the body's fields over the record, leaving out the ones named.</summary>
        void Merge(JsonObject record, JsonObject body, params string[] keep)
        {
            foreach (var field in body)
                if (!keep.Contains(field.Key))
                    record[field.Key] = field.Value == null ? null : field.Value.DeepClone();
        }

        //---------------------------------------------------------------------------------------
        // Old API, per phone

        Task Pin(HttpContext ctx)
        {
            PhoneData p = Phone(ctx);
            lock (store)
            {
                p.Pin = Random.Shared.Next(10000).ToString("0000");
                store.Save();
            }
            return Json(ctx, new JsonObject { ["randompin"] = p.Pin });
        }

        Task Time(HttpContext ctx)
        {
            DateTime now = DateTime.UtcNow;
            long client;
            long difference = long.TryParse(ctx.Request.Headers["X-Local-Client-TS"], out client) ? now.ToFileTimeUtc() - client : 0;
            return Json(ctx, new JsonObject
            {
                ["serverLocalDateTime"] = now.ToLocalTime().ToString("s", CultureInfo.InvariantCulture),
                ["serverUtcDateTime"] = now.ToString("o", CultureInfo.InvariantCulture),
                ["serverUtcTimestamp"] = now.ToFileTimeUtc(),
                ["timeDifferenceToServer"] = difference / TimeSpan.TicksPerSecond,
                ["timeDifferenceToServerInMilliseconds"] = difference / TimeSpan.TicksPerMillisecond
            });
        }

        Task Rules(HttpContext ctx)
        {
            return Json(ctx, new JsonObject { ["items"] = store.SeedList("rules").DeepClone() });
        }

        /// <summary>
        /// The phone's profile, created on first sight: it starts now, and its server earnings end
        /// date is kept a whole number of periods (seed earningsPeriodMonths) after the start, and
        /// in the future.
        /// </summary>
        JsonObject Profile(PhoneData p, long phone)
        {
            if (p.Profile == null)
            {
                long now = Now();
                p.Profile = store.Seed["newProfile"].DeepClone().AsObject();
                p.Profile["phoneNumber"] = phone;
                p.Profile["startDate"] = now;
                p.Profile["serverEarningsEndDate"] = now;
            }
            p.Profile["serverEarningsEndDate"] = Bound(p.Profile, Period(p.Profile, DateTime.UtcNow)).ToFileTimeUtc();
            return p.Profile;
        }

        /// <summary>
        /// The bounds of the profile's earnings periods: whole numbers of seed earningsPeriodMonths
        /// after its start date. Period n runs from bound n - 1 to bound n.
        /// </summary>
        DateTime Bound(JsonObject profile, int n)
        {
            return DateTime.FromFileTimeUtc((long)profile["startDate"]).AddMonths((int)store.Seed["earningsPeriodMonths"] * n);
        }

        /// <summary>The period that holds the date: the first whose end is after it.</summary>
        int Period(JsonObject profile, DateTime date)
        {
            int n = 1;
            while (Bound(profile, n) <= date)
                n++;
            return n;
        }

        Task GetProfile(HttpContext ctx)
        {
            PhoneData p = Phone(ctx);
            lock (store)
            {
                JsonObject profile = Profile(p, (long)ctx.Items["phone"]);
                store.Save();
                return Json(ctx, profile);
            }
        }

        async Task PatchProfile(HttpContext ctx)
        {
            JsonObject body = await Body(ctx);
            if (body == null)
                return;
            PhoneData p = Phone(ctx);
            lock (store)
            {
                Merge(Profile(p, (long)ctx.Items["phone"]), body, "phoneNumber", "startDate", "serverEarningsEndDate");
                store.Save();
            }
            await Json(ctx, p.Profile);
        }

        Task AllOf(HttpContext ctx, SortedDictionary<long, JsonObject> records)
        {
            lock (store)
                return Json(ctx, new JsonObject { ["items"] = new JsonArray(records.Values.Select(r => (JsonNode)r.DeepClone()).ToArray()) });
        }

        JsonObject NewAmount(HttpContext ctx, long earningsEndDate)
        {
            return new JsonObject
            {
                ["phoneNumber"] = (long)ctx.Items["phone"], ["earningsEndDate"] = earningsEndDate,
                ["videoCount"] = 0, ["videoAmount"] = 0, ["surveyCount"] = 0, ["surveyAmount"] = 0,
                ["swipeCount"] = 0, ["swipeAmount"] = 0, ["swipeGoal"] = 0, ["lockScreenCredit"] = 0,
                ["impressionQualified"] = false
            };
        }

        JsonObject NewImpression(HttpContext ctx, long date)
        {
            return new JsonObject { ["date"] = date, ["impressionCount"] = 0 };
        }

        /// <summary>The record under the path's key, or a new empty one (not stored until patched).</summary>
        Task OneOf(HttpContext ctx, SortedDictionary<long, JsonObject> records, string key, Func<HttpContext, long, JsonObject> create)
        {
            long ts = long.Parse(Route(ctx, "ts"));
            JsonObject record;
            lock (store)
                return Json(ctx, records.TryGetValue(ts, out record) ? record : create(ctx, ts));
        }

        /// <summary>Merges the body into the record under the path's key, which the body can't change.</summary>
        async Task PatchOne(HttpContext ctx, SortedDictionary<long, JsonObject> records, string key, Func<HttpContext, long, JsonObject> create)
        {
            JsonObject body = await Body(ctx);
            if (body == null)
                return;
            long ts = long.Parse(Route(ctx, "ts"));
            JsonObject record;
            lock (store)
            {
                if (!records.TryGetValue(ts, out record))
                    records[ts] = record = create(ctx, ts);
                Merge(record, body, key, "phoneNumber");
                store.Save();
            }
            await Json(ctx, record);
        }

        Task LatestAmount(HttpContext ctx)
        {
            PhoneData p = Phone(ctx);
            lock (store)
            {
                if (p.Amounts.Count > 0)
                    return Json(ctx, p.Amounts.Values.Last());
                return Json(ctx, NewAmount(ctx, (long)Profile(p, (long)ctx.Items["phone"])["serverEarningsEndDate"]));
            }
        }

        JsonObject Limit(PhoneData p)
        {
            if (p.Limit == null)
                p.Limit = new JsonObject
                {
                    ["swipesPerSwipeMinutesDate"] = 0L, ["swipesPerSwipeMinutesCounter"] = 0,
                    ["videosPerVideoMinutesDate"] = 0L, ["videoPerVideoMinutesCounter"] = 0
                };
            return p.Limit;
        }

        Task GetLimit(HttpContext ctx)
        {
            PhoneData p = Phone(ctx);
            lock (store)
                return Json(ctx, Limit(p));
        }

        async Task PatchLimit(HttpContext ctx)
        {
            JsonObject body = await Body(ctx);
            if (body == null)
                return;
            PhoneData p = Phone(ctx);
            lock (store)
            {
                Merge(Limit(p), body);
                store.Save();
            }
            await Json(ctx, p.Limit);
        }

        /// <summary>Keeps the phone's metadata events ({Key, Data, Type, Date}).</summary>
        async Task PostEvent(HttpContext ctx)
        {
            JsonObject body = await Body(ctx);
            if (body == null)
                return;
            PhoneData p = Phone(ctx);
            lock (store)
            {
                p.Events.Add(body);
                store.Save();
            }
            await Json(ctx, body);
        }

        //---------------------------------------------------------------------------------------
        // Number migrations: records come from the seed or a PATCH; running one moves the old
        // number's data to the new number.

        /// <summary>
        /// get: the pending migration to this number, else 404 (the client then has nothing to
        /// migrate); getany: the latest migration from or to it in any state.
        /// </summary>
        Task FindMigration(HttpContext ctx, bool pendingOnly)
        {
            long phone = long.Parse(Route(ctx, "phone"));
            JsonObject found;
            lock (store)
                found = store.State.Migrations.Values
                    .Where(m => (long)m["toPhoneNumber"] == phone ? !pendingOnly || (int)m["state"] == 0 : !pendingOnly && (long)m["fromPhoneNumber"] == phone)
                    .OrderBy(m => (long)m["date"]).LastOrDefault();
            if (found == null)
                return Text(ctx, 404, "not_found");
            return Json(ctx, found);
        }

        Task MigrateNumber(HttpContext ctx)
        {
            JsonObject m;
            lock (store)
            {
                if (!store.State.Migrations.TryGetValue(Route(ctx, "id"), out m))
                    return Text(ctx, 404, "not_found");
                if ((int)m["state"] == 0)
                {
                    long from = (long)m["fromPhoneNumber"], to = (long)m["toPhoneNumber"];
                    PhoneData data;
                    if (store.State.Phones.TryGetValue(from, out data))
                    {
                        store.State.Phones.Remove(from);
                        store.State.Phones[to] = data;
                        if (data.Profile != null)
                            data.Profile["phoneNumber"] = to;
                        foreach (JsonObject amount in data.Amounts.Values)
                            amount["phoneNumber"] = to;
                    }
                    m["state"] = 1;
                    m["date"] = Now();
                    store.Save();
                }
                return Json(ctx, m);
            }
        }

        async Task PatchMigration(HttpContext ctx)
        {
            JsonObject body = await Parse(ctx);
            if (body == null || body["fromPhoneNumber"] == null || body["toPhoneNumber"] == null)
            {
                await Text(ctx, 400, "bad_request");
                return;
            }
            string id = Route(ctx, "id");
            JsonObject m;
            lock (store)
            {
                if (!store.State.Migrations.TryGetValue(id, out m))
                    store.State.Migrations[id] = m = new JsonObject { ["id"] = id, ["profileId"] = null, ["date"] = Now(), ["state"] = 0 };
                Merge(m, body, "id");
                store.Save();
            }
            await Json(ctx, m);
        }

        //---------------------------------------------------------------------------------------
        // v1 API, per user

        /// <summary>
        /// Registers an encrypted phone number: the same value gives the same ids. The user's phone
        /// is the known one whose number encrypts to the value, as the app encrypts it. Basic
        /// credentials are secret:value.
        /// </summary>
        async Task Register(HttpContext ctx)
        {
            JsonObject body = await Parse(ctx);
            string enc = null;
            if (body != null && body["sjetvdheyw"] is JsonValue value)
                value.TryGetValue(out enc);
            byte[] bytes = new byte[enc == null ? 0 : enc.Length];
            if (string.IsNullOrEmpty(enc) || !Convert.TryFromBase64String(enc, bytes, out int length))
            {
                await Text(ctx, 400, "phone_number_not_found");
                return;
            }
            string[] basic = Basic(ctx);
            if (basic == null || basic[0] != secret || basic[1] != enc)
            {
                await Text(ctx, 401, "unauthorized");
                return;
            }
            User user;
            lock (store)
            {
                user = store.FindUserByEnc(enc);
                if (user == null)
                {
                    user = new User { UserId = (++store.State.LastUserId).ToString(), UserUuid = Guid.NewGuid().ToString(), Enc = enc, Created = DateTime.UtcNow };
                    user.CardsChanged = user.Created;
                    store.State.Users[user.UserId] = user;
                }
                if (user.Phone == 0)
                    user.Phone = store.State.Phones.Keys.FirstOrDefault(p => Encrypt((string)store.Seed["phoneNumberKey"], p.ToString()) == enc);
                store.Save();
            }
            await Json(ctx, new JsonObject { ["user_id"] = user.UserId, ["userUuid"] = user.UserUuid });
        }

        DateTime Max(DateTime a, DateTime b)
        {
            return a > b ? a : b;
        }

        DateTime ChangedAt(JsonObject enrollment)
        {
            return (DateTime)enrollment["changed"];
        }

        /// <summary>
        /// The user's messages of the categories asked for (all when none are named), changed after
        /// since. Affiliate offers are filtered by category, subcategory and the division nearest
        /// to lat/lng, numbered (index), and paged with skip and take.
        /// </summary>
        async Task Messages(HttpContext ctx)
        {
            User user = await V1User(ctx);
            if (user == null)
                return;
            var q = ctx.Request.Query;
            string[] asked = q.ContainsKey("categories") ? q["categories"].ToString().Split(',') : Categories;
            DateTime since = DateTime.MinValue;
            if (q.ContainsKey("since"))
                since = DateTime.Parse(q["since"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            DateTime now = DateTime.UtcNow;
            string baseUrl = ctx.Request.Scheme + "://" + ctx.Request.Host;
            var messages = new JsonArray();
            Action<string, JsonNode, DateTime> add = (type, content, changed) =>
            {
                if (changed > since)
                    messages.Add(new JsonObject { ["type"] = type, ["content"] = content });
            };
            lock (store)
            {
                if (asked.Contains("settings"))
                {
                    JsonObject settings = store.Seed["settings"].DeepClone().AsObject();
                    // URLs given as paths are this server's own pages.
                    foreach (var field in settings.ToList())
                        if (field.Key.EndsWith("Url") && field.Value.ToString().StartsWith("/"))
                            settings[field.Key] = baseUrl + field.Value;
                    settings["UserId"] = user.UserId;
                    settings["UserUuid"] = user.UserUuid;
                    add("settings", settings, Max(store.Started, user.Created));
                }
                if (asked.Contains("cards"))
                    add("cards", new JsonObject { ["cards"] = new JsonArray(user.Cards.Select(c => c.DeepClone()).ToArray()) }, user.CardsChanged);
                if (asked.Contains("cardlinkedoffer"))
                    foreach (JsonNode offer in store.SeedList("cardLinkedOffers"))
                    {
                        if (!(bool)offer["live"] || (DateTime)offer["expiryDate"] < now)
                            continue;
                        var cards = user.Enrollments.Where(e => (string)e["offerId"] == (string)offer["id"]).ToList();
                        JsonObject content = offer.DeepClone().AsObject();
                        content["cards"] = new JsonArray(cards.Select(e => e.DeepClone()).ToArray());
                        add("cardlinkedoffer", content, cards.Select(ChangedAt).Aggregate(store.Started, Max));
                    }
                if (asked.Contains("savings"))
                {
                    PhoneData phone;
                    JsonObject profile = store.State.Phones.TryGetValue(user.Phone, out phone) ? Profile(phone, user.Phone) : null;
                    var redeemed = user.Enrollments.Where(e => (string)e["status"] == "redeemed").ToList();
                    add("savings", new JsonObject
                        {
                            ["cardLinkedOffers"] = Cycles(profile, redeemed, "redeemedDate", "discountAmountOnRedemption", "cardlinkedoffer"),
                            ["affiliateOffers"] = Cycles(profile, user.AffiliatePurchases, "purchaseDate", "savedCents", "affiliateoffer")
                        },
                        redeemed.Select(ChangedAt).Concat(user.AffiliatePurchases.Select(b => (DateTime)b["purchaseDate"])).Aggregate(Max(store.Started, user.Created), Max));
                }
                if (asked.Contains("affiliatecategories"))
                    foreach (JsonNode category in store.SeedList("affiliateCategories"))
                        add("affiliatecategories", category.DeepClone(), store.Started);
                if (asked.Contains("affiliatedivisions"))
                    foreach (JsonNode division in store.SeedList("affiliateDivisions"))
                        add("affiliatedivisions", division.DeepClone(), store.Started);
                if (asked.Contains("affiliateoffer"))
                {
                    string division = NearestDivision(q["lat"], q["lng"]);
                    string category = q["groupon_category"], subcategory = q["groupon_subcategory"];
                    var offers = store.SeedList("affiliateOffers").Where(o =>
                        (division == null || (string)o["division"] == division)
                        && (category == null || string.Equals((string)o["category"], category, StringComparison.OrdinalIgnoreCase))
                        && (subcategory == null || string.Equals((string)o["subcategory"], subcategory, StringComparison.OrdinalIgnoreCase))
                        && (DateTime)o["expiryDate"] > now).ToList();
                    long skip = q.ContainsKey("skip") ? long.Parse(q["skip"]) : 0, take = q.ContainsKey("take") ? long.Parse(q["take"]) : 0;
                    for (int i = (int)skip; i < offers.Count && (take == 0 || i < skip + take); i++)
                    {
                        JsonObject content = offers[i].DeepClone().AsObject();
                        content["index"] = i;
                        add("affiliateoffer", content, store.Started);
                    }
                }
            }
            await Json(ctx, new JsonObject { ["messages"] = messages, ["timestamp"] = now });
        }

        /// <summary>
        /// The items' savings (their date and cents fields) summed per earnings period of the
        /// user's phone; none while that phone is not known.
        /// </summary>
        JsonArray Cycles(JsonObject profile, List<JsonObject> items, string date, string cents, string category)
        {
            if (profile == null)
                return new JsonArray();
            return new JsonArray(items.GroupBy(i => Period(profile, (DateTime)i[date]))
                .Select(g => (JsonNode)new JsonObject
                {
                    ["saveCycleFrom"] = Bound(profile, g.Key - 1), ["saveCycleTo"] = Bound(profile, g.Key),
                    ["totalSavedCents"] = g.Sum(i => (int?)i[cents] ?? 0), ["category"] = category
                }).ToArray());
        }

        /// <summary>The id of the seed division nearest to lat/lng, or null when they aren't given.</summary>
        string NearestDivision(string lat, string lng)
        {
            double la, ln;
            // The client formats them with its own culture, so a decimal comma may come.
            if (lat == null || lng == null
                || !double.TryParse(lat.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out la)
                || !double.TryParse(lng.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out ln))
                return null;
            JsonNode nearest = store.SeedList("affiliateDivisions")
                .OrderBy(d => Math.Pow((double)d["lat"] - la, 2) + Math.Pow(((double)d["lng"] - ln) * Math.Cos(la * Math.PI / 180), 2))
                .FirstOrDefault();
            return nearest == null ? null : (string)nearest["id"];
        }

        /// <summary>Removes the card; its enrollments that are not redeemed are cancelled.</summary>
        async Task DeleteCard(HttpContext ctx)
        {
            User user = await V1User(ctx);
            if (user == null)
                return;
            string token = Route(ctx, "token");
            JsonObject card;
            lock (store)
            {
                card = user.Cards.FirstOrDefault(c => (string)c["token"] == token);
                if (card != null)
                {
                    user.Cards.Remove(card);
                    user.CardsChanged = DateTime.UtcNow;
                    foreach (JsonObject e in user.Enrollments.Where(e => (string)e["token"] == token && (string)e["status"] != "redeemed"))
                    {
                        e["status"] = "cancelled";
                        e["cancelledDate"] = user.CardsChanged;
                        e["changed"] = user.CardsChanged;
                    }
                    store.Save();
                }
            }
            if (card == null)
                await Text(ctx, 400, "token_not_found");
            else
                await Json(ctx, card);
        }

        /// <summary>
        /// Enrolls one of the user's cards in a card-linked offer (pending until the offer expires);
        /// enrolling again returns the same enrollment.
        /// </summary>
        async Task Enroll(HttpContext ctx)
        {
            User user = await V1User(ctx);
            if (user == null)
                return;
            JsonObject body = await Parse(ctx);
            string token = body == null ? null : (string)body["token"];
            string offerId = Route(ctx, "offer");
            DateTime now = DateTime.UtcNow;
            string error = null;
            JsonObject enrollment = null;
            lock (store)
            {
                JsonNode offer = store.SeedList("cardLinkedOffers").FirstOrDefault(o => (string)o["id"] == offerId);
                JsonObject card = user.Cards.FirstOrDefault(c => (string)c["token"] == token);
                if (offer == null)
                    error = "campaign_id_not_found";
                else if (card == null)
                    error = "token_not_found";
                else if (!(bool)offer["live"])
                    error = "offer_is_not_live";
                else if ((DateTime)offer["expiryDate"] < now)
                    error = "offer_is_expired";
                else if (!offer["cardTypes"].AsArray().Any(t => (string)t == (string)card["cardType"]))
                    error = "credit_card_not_compatible_with_this_offer";
                else
                {
                    enrollment = user.Enrollments.FirstOrDefault(e => (string)e["offerId"] == offerId && (string)e["token"] == token && (string)e["status"] != "cancelled");
                    if (enrollment == null)
                    {
                        enrollment = new JsonObject
                        {
                            ["offerId"] = offerId, ["token"] = token, ["status"] = "pending", ["pendingDate"] = now,
                            ["activatedDate"] = null, ["redeemedDate"] = null, ["cancelledDate"] = null,
                            ["activationExpirationDate"] = offer["expiryDate"].DeepClone(), ["discountAmountOnRedemption"] = null, ["changed"] = now
                        };
                        user.Enrollments.Add(enrollment);
                        store.Save();
                    }
                    enrollment = enrollment.DeepClone().AsObject();
                }
            }
            if (error != null)
                await Text(ctx, 400, error);
            else
                await Json(ctx, enrollment);
        }

        async Task PushRegistration(HttpContext ctx)
        {
            User user = await V1User(ctx);
            if (user == null)
                return;
            JsonObject body = await Body(ctx);
            if (body == null)
                return;
            body["date"] = DateTime.UtcNow;
            lock (store)
            {
                user.PushRegistrations[Route(ctx, "registration")] = body;
                store.Save();
            }
            await Json(ctx, body);
        }

        async Task CustomerDetails(HttpContext ctx)
        {
            User user = await V1User(ctx);
            if (user == null)
                return;
            JsonObject body = await Parse(ctx);
            DateTime birth;
            if (body == null || !DateTime.TryParseExact((string)body["dateOfBirth"], "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth))
            {
                await Text(ctx, 400, "bad_request");
                return;
            }
            lock (store)
            {
                user.Details = body;
                store.Save();
            }
            await Json(ctx, body);
        }

        /// <summary>
        /// Encrypts the text as the app does: AES-CBC, its key and IV from the password and the
        /// seed's cardDigitsSalt.
        /// </summary>
        string Encrypt(string password, string text)
        {
            byte[] key = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.ASCII.GetBytes((string)store.Seed["cardDigitsSalt"]), 1000, HashAlgorithmName.SHA1, 48);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key.Take(32).ToArray();
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), key.Skip(32).ToArray()));
            }
        }

        //---------------------------------------------------------------------------------------
        // The card registration pages that the app opens (settings cardLinkedRedirectUrl and
        // cardLinkedUrl): a card registered there joins the user's cards.

        Task Html(HttpContext ctx, int status, string body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/html; charset=utf-8";
            return ctx.Response.WriteAsync("<html><body>" + body + "</body></html>");
        }

        Task CardForm(HttpContext ctx)
        {
            return Html(ctx, 200, "<form method=\"post\" action=\"/cardlinked/register\">"
                + "<input type=\"hidden\" name=\"uid\" value=\"" + WebUtility.HtmlEncode(ctx.Request.Query["uid"]) + "\"/>"
                + "Card number <input name=\"number\"/> <button type=\"submit\">Register</button></form>");
        }

        /// <summary>
        /// Adds the card to the user whose uuid the form carries, its type told by its first digits,
        /// its last four digits encrypted as the app decodes them (key from the user's uuid and the
        /// seed's cardDigitsSalt), then goes on to cardLinkedUrl?id=token#success.
        /// </summary>
        async Task RegisterCard(HttpContext ctx)
        {
            var form = await ctx.Request.ReadFormAsync();
            string uid = form["uid"], number = ((string)form["number"] ?? "").Replace(" ", "");
            User user;
            lock (store)
                user = store.State.Users.Values.FirstOrDefault(u => u.UserUuid == uid);
            if (user == null || number.Length < 12 || number.Length > 19 || !number.All(char.IsDigit))
            {
                await Html(ctx, 400, "<p>The card could not be registered.</p>");
                return;
            }
            string digits = Encrypt(uid, number.Substring(number.Length - 4));
            string type = number.StartsWith("4") ? "visa" : number.StartsWith("34") || number.StartsWith("37") ? "amex" : number.StartsWith("5") ? "mastercard" : "discover";
            string token = Guid.NewGuid().ToString("N");
            lock (store)
            {
                user.Cards.Add(new JsonObject { ["token"] = token, ["last4Digits"] = digits, ["cardType"] = type });
                user.CardsChanged = DateTime.UtcNow;
                store.Save();
            }
            ctx.Response.Redirect("/cardlinked?id=" + token + "#success");
        }

        //---------------------------------------------------------------------------------------
        // Metrics and weather

        /// <summary>Keeps the events posted, per user uuid.</summary>
        async Task Events(HttpContext ctx)
        {
            JsonObject body = await Parse(ctx);
            string uid = body == null ? null : (string)body["userUid"];
            JsonArray events = body == null ? null : body["events"] as JsonArray;
            if (string.IsNullOrEmpty(uid) || events == null)
            {
                await Text(ctx, 400, "bad_request");
                return;
            }
            lock (store)
            {
                List<JsonNode> kept;
                if (!store.State.Events.TryGetValue(uid, out kept))
                    store.State.Events[uid] = kept = new List<JsonNode>();
                kept.AddRange(events.Select(e => e.DeepClone()));
                store.Save();
            }
            await Json(ctx, new JsonObject { ["received"] = events.Count });
        }

        /// <summary>
        /// The weather at lat/lon now, worked out from the season, the latitude and the local solar
        /// time (no forecast): temperature in kelvin (units=metric: celsius, imperial: fahrenheit),
        /// with a sky that changes through the day.
        /// </summary>
        Task Weather(HttpContext ctx)
        {
            // Unlike OpenWeatherMap, this stub never reads an appid query value, so a call with no
            // valid API key still gets weather here instead of a 401; the weather itself is
            // computed from the date and position rather than observed.
            double lat, lon;
            if (!double.TryParse(ctx.Request.Query["lat"], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                || !double.TryParse(ctx.Request.Query["lon"], NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
                return Text(ctx, 400, "bad_request");
            DateTime now = DateTime.UtcNow;
            double solarHour = ((now.TimeOfDay.TotalHours + lon / 15) % 24 + 24) % 24;
            double summer = Math.Cos(2 * Math.PI * (now.DayOfYear - 196) / 365.0) * Math.Sign(lat);
            double celsius = 28 - 0.45 * Math.Abs(lat) + 12 * summer * Math.Abs(lat) / 90 + 5 * Math.Cos(2 * Math.PI * (solarHour - 15) / 24);
            double cloud = (Math.Sin(lat * 1.7 + lon * 0.9 + now.DayOfYear * 0.6 + Math.Floor(now.TimeOfDay.TotalHours / 3)) + 1) / 2;
            string[] sky = cloud < 0.4 ? new[] { "Clear", "clear sky", "01" }
                : cloud < 0.7 ? new[] { "Clouds", "scattered clouds", "03" }
                : celsius < 0 ? new[] { "Snow", "light snow", "13" }
                : new[] { "Rain", "light rain", "10" };
            // Only units is read: the lang parameter, which makes OpenWeatherMap translate the
            // description, is ignored, so the description is always the English text chosen above.
            string units = ctx.Request.Query["units"];
            double temp = units == "metric" ? celsius : units == "imperial" ? celsius * 9 / 5 + 32 : celsius + 273.15;
            // The reply holds only weather (main, description and icon, without OpenWeatherMap's
            // numeric condition id), main.temp and dt. OpenWeatherMap's current-weather reply also
            // carries coord, the other main fields such as humidity and pressure, wind, clouds,
            // sys and the place name, so a client that reads those finds them missing here.
            return Json(ctx, new JsonObject
            {
                ["weather"] = new JsonArray(new JsonObject { ["main"] = sky[0], ["description"] = sky[1], ["icon"] = sky[2] + (solarHour >= 6 && solarHour < 18 ? "d" : "n") }),
                ["main"] = new JsonObject { ["temp"] = Math.Round(temp, 2) },
                ["dt"] = new DateTimeOffset(now).ToUnixTimeSeconds()
            });
        }
    }
}
