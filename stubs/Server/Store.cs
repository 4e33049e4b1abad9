// Stand-in for the app's backend, which can't be had: the server's state (per phone and per
// user id) and its seed data, kept in memory and, when a data folder is set, in one JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ObdeTec.Server
{
    /// <summary>
    /// What the old API keeps for one phone number; a number migration moves it to the new number.
    /// </summary>
    public class PhoneData
    {
        public JsonObject Profile { get; set; }
        public SortedDictionary<long, JsonObject> Amounts { get; set; } = new SortedDictionary<long, JsonObject>();
        public JsonObject Limit { get; set; }
        public SortedDictionary<long, JsonObject> Impressions { get; set; } = new SortedDictionary<long, JsonObject>();
        public string Pin { get; set; }
        public List<JsonObject> Events { get; set; } = new List<JsonObject>();
    }

    /// <summary>
    /// A v1 user, registered by its encrypted phone number.
    /// </summary>
    public class User
    {
        public string UserId { get; set; }
        public string UserUuid { get; set; }
        public string Enc { get; set; }
        public DateTime Created { get; set; }
        public List<JsonObject> Cards { get; set; } = new List<JsonObject>();
        public DateTime CardsChanged { get; set; }
        /// <summary>Enrollments of the user's cards in card-linked offers, each with its offerId.</summary>
        public List<JsonObject> Enrollments { get; set; } = new List<JsonObject>();
        public Dictionary<string, JsonObject> PushRegistrations { get; set; } = new Dictionary<string, JsonObject>();
        public JsonObject Details { get; set; }
        /// <summary>The phone that registered the user, whose earnings periods its savings fall in.</summary>
        public long Phone { get; set; }
        /// <summary>Affiliate (Groupon) purchases as the affiliate network reports them: purchaseDate, savedCents.</summary>
        public List<JsonObject> AffiliatePurchases { get; set; } = new List<JsonObject>();
    }

    public class State
    {
        public Dictionary<long, PhoneData> Phones { get; set; } = new Dictionary<long, PhoneData>();
        public Dictionary<string, User> Users { get; set; } = new Dictionary<string, User>();
        public Dictionary<string, JsonObject> Migrations { get; set; } = new Dictionary<string, JsonObject>();
        /// <summary>Metric events received, per user uuid.</summary>
        public Dictionary<string, List<JsonNode>> Events { get; set; } = new Dictionary<string, List<JsonNode>>();
        public int LastUserId { get; set; }
    }

    /// <summary>
    /// The state and the seed. Callers lock the store around each request's reads and writes,
    /// and call Save after a change.
    /// </summary>
    public class Store
    {
        public readonly JsonObject Seed;
        public readonly State State;
        /// <summary>When the seed was read: the change time of everything that comes from it.</summary>
        public readonly DateTime Started = DateTime.UtcNow;
        readonly string file;

        public Store(string seedPath, string dataFolder)
        {
            Seed = JsonNode.Parse(File.ReadAllText(seedPath), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
            if (!string.IsNullOrEmpty(dataFolder))
            {
                Directory.CreateDirectory(dataFolder);
                file = Path.Combine(dataFolder, "server-state.json");
            }
            State = file != null && File.Exists(file)
                ? JsonSerializer.Deserialize<State>(File.ReadAllText(file))
                : new State();
            foreach (JsonNode m in SeedList("numberMigrations"))
                if (!State.Migrations.ContainsKey((string)m["id"]))
                    State.Migrations[(string)m["id"]] = m.DeepClone().AsObject();
        }

        public JsonArray SeedList(string name)
        {
            return Seed[name] as JsonArray ?? new JsonArray();
        }

        public void Save()
        {
            if (file == null)
                return;
            File.WriteAllText(file + ".tmp", JsonSerializer.Serialize(State));
            File.Move(file + ".tmp", file, true);
        }

        public PhoneData Phone(long phone)
        {
            PhoneData p;
            if (!State.Phones.TryGetValue(phone, out p))
                State.Phones[phone] = p = new PhoneData();
            return p;
        }

        public User FindUserByEnc(string enc)
        {
            foreach (User u in State.Users.Values)
                if (u.Enc == enc)
                    return u;
            return null;
        }
    }
}
