/*
 * Keeps one shared SQLite-backed store for the app's profile, amounts, rules, limits, impression
 * history, app settings, metrics, lock-screen messages and adverts. Init must run first: it binds
 * the connection and crypto, creates the tables, seeds row ID 1 of the single-row tables and runs
 * migrations. After that, encrypted records pass through the Data classes' Decode and Encode on
 * the way out and in. Profile, amount, rules, limits and impression history are cached in fields
 * after first read, and some rows carry a Dirty flag that upload code reads and clears. All
 * database work is serialised on the static locker, and saves notify subscribers through two
 * events.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using SQLite;

namespace ObdeTec
{
    /// <summary>
    /// Database
    /// </summary>
    public class ObdeTecDatabase
    {
        /// <summary>
        /// Public and static, so any caller can take the same monitor as the methods below. Because
        /// C# monitors are re-entrant, methods that call other locked methods while holding it
        /// (Init calling GetAppData, InsertImpressionHistoryRow calling SaveImpressionHistory) do
        /// not deadlock.
        /// </summary>
        public static object locker = new object();
        /// <summary>
        /// Guards only the creation of the singleton in Instance, separate from the locker that
        /// guards database access.
        /// </summary>
        private static object syncRoot = new Object();           // singleton thread safe
        /// <summary>
        /// Volatile so the unlocked null check in Instance sees a fully constructed object written
        /// by another thread.
        /// </summary>
        private static volatile ObdeTecDatabase instance;    // singleton
        private SQLiteConnection database;
        private ICrypto crypto;
        /// <summary>
        /// The next five fields are in-memory caches: filled lazily by the getters, replaced by the
        /// savers, and set back to null by Close or Reset.
        /// </summary>
        private ObdeTec.Data.Amount amount = null;
        private ObdeTec.Data.Profile profile = null;
        private ObdeTec.Data.Rules rules = null;
        private ObdeTec.Data.Limit limits = null;
        private ObdeTec.Data.ImpressionHistory impressionHistory = null;

        public ObdeTecDatabase()
        {
        }

        /// <summary>
        /// Get Singleton instance of the local database
        /// </summary>
        /// <returns>ObdeTecDatabase</returns>
        public static ObdeTecDatabase Instance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops a second thread that was waiting on syncRoot from creating
            // another one.
            if (instance == null)
            {
                lock(syncRoot)
                {
                    if (instance == null)
                    {
                        App.LogMessage("ObdeTecDatabase", "Creating new instance");
                        instance = new ObdeTecDatabase();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Returns the schema version found on the device before any change, so the caller can see
        /// what was migrated from; for a new database (existing false) this is versionCurrent and
        /// no migration block runs.
        /// </summary>
        public int Init(SQLiteConnection database, bool existing, ICrypto crypto)
        {
            // Bump this together with a new migration block below, since user_version is written
            // from it and every block is selected by comparing against the stored value.
            const int versionCurrent = 9;
            int versionExisting = versionCurrent;

            // Stored before anything else, because the migration blocks and every later getter and
            // saver use these fields.
            this.database = database;
            this.crypto = crypto;

            lock (locker)
            {
                if (existing)
                {
                    // Database already existed so check the version comparing what is currently
                    // on the device to what the new database expects. This can be used later
                    // to tweak the new database and/or to migrate data that is still needed and
                    // compatible with the data structures of the new database.
                    //
                    versionExisting = database.CreateCommand("PRAGMA user_version;").ExecuteScalar<int>();
                }

                // Runs for new and existing files alike, so tables that a newer schema adds are
                // created on older databases before the migration blocks read them.
                database.CreateTable<ObdeTec.Data.ProfileTable>();
                database.CreateTable<ObdeTec.Data.AmountTable>();
                database.CreateTable<ObdeTec.Data.RulesTable>();
                database.CreateTable<ObdeTec.Data.Metric>();
                database.CreateTable<ObdeTec.Data.MetaData>();
                database.CreateTable<ObdeTec.Data.AppData>();
                database.CreateTable<ObdeTec.Data.LockScreenMessage>();
                database.CreateTable<ObdeTec.Data.Advert>();
                database.CreateTable<ObdeTec.Data.AdvertImage>();
                database.CreateTable<ObdeTec.Data.LimitsTable>();
                database.CreateTable<ObdeTec.Data.ImpressionHistoryTable>();

                // schema version update
                database.CreateCommand(string.Format("PRAGMA user_version = {0};", versionCurrent)).ExecuteNonQuery();

                // Setup initial data
                var profileTable = database.Table<ObdeTec.Data.ProfileTable>().FirstOrDefault(x => x.ID == 1);

                // The profile, rules, limits and app-data tables are single-row stores looked up
                // by ID 1; an empty row is inserted when that row is absent so later reads and
                // updates find one.
                if (profileTable == null)
                {
                    var row = new ObdeTec.Data.ProfileTable();
                    database.Insert(row);
                }

                var rulesTable = database.Table<ObdeTec.Data.RulesTable>().FirstOrDefault(x => x.ID == 1);
                
                if (rulesTable == null)
                {
                    var row = new ObdeTec.Data.RulesTable();
                    database.Insert(row);
                }

                var limitsTable = database.Table<ObdeTec.Data.LimitsTable>().FirstOrDefault(x => x.ID == 1);

                if (limitsTable == null)
                {
                    var row = new ObdeTec.Data.LimitsTable();
                    database.Insert(row);
                }

                var appData = database.Table<ObdeTec.Data.AppData>().FirstOrDefault(x => x.ID == 1);

                if (appData == null)
                {
                    var row = new ObdeTec.Data.AppData();
                    database.Insert(row);
                }

                // Migration steps are cumulative, not exclusive: a version 0 database runs the
                // version 0 block, then the <4, <=6 and <=8 blocks. Each block passes the original
                // versionExisting to Upgrade, so every Upgrade call sees the starting version.
                if (versionExisting != versionCurrent)
                {
                    // For a version 0 database this block runs the profile and rules upgrades, and
                    // the later <=6 and <=8 blocks run them again, each with versionExisting 0.
                    if (versionExisting == 0)
                    {
                        database.BeginTransaction();

                        // remove the old table named "SavingsRecordByYear"
                        database.Execute("DROP TABLE IF EXISTS SavingsRecordByYear");

                        database.Commit();

                        // Declared as a local, this hides the profile cache field, so the upgraded
                        // object is never cached; GetProfile decodes it from the row afterwards.
                        ObdeTec.Data.Profile profile;
                        var profileTable2 = database.Table<ObdeTec.Data.ProfileTable>().FirstOrDefault(x => x.ID == 1);
                        if (profileTable2 != null)
                        {
                            if (profileTable2.Data != null)
                            {
                                profile = new ObdeTec.Data.Profile(this.crypto);
                                profileTable2.Data = profile.Upgrade(versionExisting, profileTable2.Data);
                                database.Update(profileTable2);
                            }
                        }

                        var rulesTable2 = database.Table<ObdeTec.Data.RulesTable>().FirstOrDefault(x => x.ID == 1);
                        if (rulesTable2 != null)
                        {
                            if (rulesTable2.Data != null)
                            {
                                ObdeTec.Data.Rules rules = new ObdeTec.Data.Rules(this.crypto);
                                rulesTable2.Data = rules.Upgrade(versionExisting, rulesTable2.Data);
                                database.Update(rulesTable2);
                            }
                        }

                        // No null check is needed here because the app-data row was seeded a few
                        // lines above if it was absent.
                        var appData2 = database.Table<ObdeTec.Data.AppData>().FirstOrDefault(x => x.ID == 1);
                        appData2.Upgrade(versionExisting);
                        database.Update(appData2);
                    }

                    // A version 1 database runs this block, then the <4, <=6 and <=8 blocks. For
                    // example, starting at version 5 only the <=6 and <=8 blocks run, at version 7
                    // only <=8, and any stored version above 9 enters the outer if but matches no
                    // block.
                    if (versionExisting == 1)
                    {
                        var rulesTable2 = database.Table<ObdeTec.Data.RulesTable>().FirstOrDefault(x => x.ID == 1);
                        if (rulesTable2 != null)
                        {
                            if (rulesTable2.Data != null)
                            {
                                ObdeTec.Data.Rules rules = new ObdeTec.Data.Rules(this.crypto);
                                rulesTable2.Data = rules.Upgrade(versionExisting, rulesTable2.Data);
                                database.Update(rulesTable2);
                            }
                        }
                    }

                    // GetAppData and SaveAppData take locker again; that works here because the
                    // same thread already holds it.
                    if (versionExisting < 4)
                    {
                        // New flag added
                        var appData2 = GetAppData();
                        appData2.ApplicationFlags |= Data.AppData.AppFlags.ShowNewOnShopAndSave;
                        SaveAppData(appData2);
                    }

                    // Versions 0 to 6 get the profile upgrade from this block; 7 and 8 skip it.
                    if (versionExisting <= 6)
                    {
                        var profileTable2 = database.Table<ObdeTec.Data.ProfileTable>().FirstOrDefault(x => x.ID == 1);
                        if (profileTable2 != null)
                        {
                            if (profileTable2.Data != null)
                            {
                                ObdeTec.Data.Profile profile = new ObdeTec.Data.Profile(this.crypto);
                                profileTable2.Data = profile.Upgrade(versionExisting, profileTable2.Data);
                                database.Update(profileTable2);
                            }
                        }
                    }

                    // Every version from 0 to 8 reaches this rules upgrade.
                    if (versionExisting <= 8)
                    {
                        var rulesTable2 = database.Table<ObdeTec.Data.RulesTable>().FirstOrDefault(x => x.ID == 1);
                        if (rulesTable2 != null)
                        {
                            if (rulesTable2.Data != null)
                            {
                                ObdeTec.Data.Rules rules = new ObdeTec.Data.Rules(this.crypto);
                                rulesTable2.Data = rules.Upgrade(versionExisting, rulesTable2.Data);
                                database.Update(rulesTable2);
                            }
                        }
                    }

                }
            }

            // The value read from user_version, not the value just written.
            return versionExisting;
        }

        /// <summary>
        /// Clears the static singleton so the next Instance call builds a new object, which then
        /// needs Init before use. The observer events are dropped along with it.
        /// </summary>
        public static void Destroy()
        {
            if (instance != null)
            {
                instance.Close();

                instance.DataChangedObservers = null;
                instance.PushChangedObservers = null;
            }
            instance = null;
        }

        /// <summary>
        /// Besides closing the connection, removes the crypto object and every cache. After this
        /// GetProfile returns null, because it checks crypto first.
        /// </summary>
        public void Close()
        {
            if (instance.database != null)
            {
                instance.database.Close();
            }
            crypto = null;
            amount = null;
            profile = null;
            rules = null;
            limits = null;
            impressionHistory = null;
        }

        #region Profile Operations

        /// <summary>
        /// Get profile
        /// </summary>
        /// <returns>Profile or null if failed</returns>
        public ObdeTec.Data.Profile GetProfile()
        {
            // Lazily decodes row ID 1 into the cache on first call; later calls return the cached
            // object without reading the row again.
            lock (locker)
            {
                // With no crypto set (before Init or after Close) no profile can be decoded, so
                // null is returned.
                if (crypto == null)
                {
                    return null;
                }

                // If the row is missing or holds no data, the cache still gets a new empty
                // Profile, and that object is what later calls return.
                if (profile == null)
                {
                    profile = new ObdeTec.Data.Profile(crypto);
                    var profileTable = database.Table<ObdeTec.Data.ProfileTable>().FirstOrDefault(x => x.ID == 1);
                    if (profileTable != null)
                    {
                        if (profileTable.Data != null)
                        {
                            profile.Decode(profileTable.Data);
                        }
                    }
                }
            }

            return profile;
        }

        /// <summary>
        /// Save the profile
        /// </summary>
        /// <param name="item">Profile instance</param>
        /// <param name="dirty">True if modified profile should be flushed to disk</param>
        public void SaveProfile(Data.Profile item, bool dirty = true)
        {
            // Replaces the cache with the caller's object, so later GetProfile calls return the
            // same reference that was saved.
            lock (locker)
            {
                // Keep a copy in memory for future gets
                profile = item;

                var profileTable = database.Table<ObdeTec.Data.ProfileTable>().FirstOrDefault(x => x.ID == 1);
                if (profileTable == null)
                {
                    profileTable = new ObdeTec.Data.ProfileTable();
                }
                
                profileTable.Data = profile.Encode();
                // Dirty only goes from false to true here, never the other way: a save with dirty
                // false leaves a pending upload marked. Only ClearDirtyProfile writes false.
                if (!profileTable.Dirty)
                {
                    profileTable.Dirty = dirty;
                }
                database.Update(profileTable);
            }

            // Subscribers are called after the lock is released, so a handler that calls back into
            // this class does not do so while locker is held.
            if (dirty)
            {
                PushChangedObservers();
            }
        }

        public ObdeTec.Data.Profile GetProfileIfDirty()
        {
            lock (locker)
            {
                // Reads the row every time so the Dirty flag is current even when the cache is
                // filled.
                var profileTable = database.Table<ObdeTec.Data.ProfileTable>().FirstOrDefault(x => x.ID == 1);

                // Returns the cached profile; when nothing is cached the row is decoded.
                if (profileTable != null && profileTable.Data != null && profileTable.Dirty)
                {
                    if (profile == null)
                    {
                        profile = new ObdeTec.Data.Profile(crypto);
                        profile.Decode(profileTable.Data);
                    }
                    return profile;
                }
                else
                {
                    // Failed or not dirty
                    return null;
                }
            }
        }

        public void ClearDirtyProfile(ObdeTec.Data.Profile item)
        {
            lock (locker)
            {
                // Be sure we are clearing dirty on the right object
                if (profile.IsEqual(item))
                {
                    // Reached only if the cached profile still equals the item the caller
                    // uploaded. If the profile changed after GetProfileIfDirty handed it out,
                    // IsEqual fails and the row stays dirty for the next pass.
                    var profileTable = new ObdeTec.Data.ProfileTable();
                    profileTable.Data = profile.Encode();
                    profileTable.Dirty = false;
                    database.Update(profileTable);
                }
            }
        }
        #endregion

        #region Amount Operations

        /// <summary>
        /// Decodes every amount row, each tagged with its row ID. An empty table gives null, not an
        /// empty list.
        /// </summary>
        public List<Data.Amount> GetAmounts()
        {
            lock (locker)
            {
                var amounts = database.Table<ObdeTec.Data.AmountTable>().Select(i => i).ToList();
                if (amounts != null && amounts.Count > 0)
                {
                    List<Data.Amount> rows = new List<Data.Amount>();

                    foreach (ObdeTec.Data.AmountTable q in amounts)
                    {
                        var row = new ObdeTec.Data.Amount(crypto);
                        row.ID = q.ID;
                        row.Decode(q.Data);
                        rows.Add(row);
                    }

                    return rows;
                }
            }

            // Fail
            return null;
        }

        /// <summary>
        /// The cache holds the newest amount row, picked by highest ID. When the table is empty it
        /// holds a fresh Amount, which SaveAmount inserts when its ID is -1.
        /// </summary>
        public Data.Amount GetAmount()
        {
            lock (locker)
            {
                if (amount == null)
                {
                    amount = new ObdeTec.Data.Amount(crypto);
                    // OrderByDescending plus FirstOrDefault selects the row with the largest ID,
                    // for example ID 7 out of rows 3, 5 and 7.
                    var amountTable = database.Table<ObdeTec.Data.AmountTable>().OrderByDescending(x => x.ID).FirstOrDefault();
                    if (amountTable != null)
                    {
                        if (amountTable.Data != null)
                        {
                            amount.ID = amountTable.ID;
                            amount.Decode(amountTable.Data);
                        }
                    }
                }
            }

            return amount;
        }

        /// <summary>
        /// Get New Amount
        /// </summary>
        public Data.Amount GetNewAmount()
        {
            // Gives a new object bound to the current crypto without touching the cache or the
            // table; it is stored only when passed to SaveAmount.
            return new ObdeTec.Data.Amount(crypto);
        }

        public void SaveAmount(Data.Amount item, bool dirty = true)
        {
            lock (locker)
            {
                // Keep a copy in memory for future gets
                amount = item;

                // Unlike profile, the Dirty value written here is exactly the argument, so saving
                // with dirty false clears a pending mark.
                var amountTable = new ObdeTec.Data.AmountTable();
                amountTable.ID = amount.ID;
                amountTable.Data = amount.Encode();
                amountTable.Dirty = dirty;
                // An ID of -1 marks an amount that has no row yet and needs an insert; any other
                // ID updates the row with that key.
                if (item.ID == -1)
                {
                    database.Insert(amountTable);
                }
                else
                {
                    database.Update(amountTable);
                }
                // Make sure we have the latest id if we just inserted a row
                amount.ID = amountTable.ID;
            }

            if (dirty)
            {
                PushChangedObservers();
            }
        }

        public List<Data.Amount> GetAmountsIfDirty()
        {
            lock (locker)
            {
                // Decodes only rows still marked Dirty, each with its row ID, ready for upload;
                // when nothing is dirty the result is null.
                var amounts = database.Table<ObdeTec.Data.AmountTable>().Select(i => i).Where(x => x.Dirty == true).ToList();

                if (amounts != null && amounts.Count > 0)
                {
                    List<Data.Amount> rows = new List<Data.Amount>();

                    foreach (ObdeTec.Data.AmountTable r in amounts)
                    {
                        var row = new ObdeTec.Data.Amount(crypto);
                        row.ID = r.ID;
                        row.Decode(r.Data);
                        rows.Add(row);
                    }

                    return rows;
                }
                else
                {
                    // failed or not dirty
                    return null;
                }
            }
        }

        public void ClearDirtyAmount(Data.Amount item)
        {
            lock (locker)
            {
                // Be sure we are clearing dirty on the right object
                bool go = true;
                // Skips the write only when the cache holds the same row but with different
                // content, meaning it was edited after the upload snapshot. For example, cached ID
                // 5 edited since upload and item ID 5 leaves the row dirty, while item ID 3 is
                // cleared. When the cache is null or holds another ID, the item's own encoding is
                // written with Dirty false.
                if (amount != null && amount.ID == item.ID && !amount.IsEqual(item))
                {
                    go = false;
                }

                if (go)
                {
                    var amountTable = new ObdeTec.Data.AmountTable();
                    amountTable.ID = item.ID;
                    amountTable.Data = item.Encode();
                    amountTable.Dirty = false;
                    database.Update(amountTable);
                }
            }
        }
        #endregion

        #region Rule Operations

        public Data.Rules GetRules()
        {
            lock (locker)
            {
                // Lazy cache, loaded once from row ID 1 on first call in the same way as the
                // profile.
                if (rules == null)
                {
                    rules = new ObdeTec.Data.Rules(crypto);
                    var rulesTable = database.Table<ObdeTec.Data.RulesTable>().FirstOrDefault(x => x.ID == 1);
                    if (rulesTable != null)
                    {
                        if (rulesTable.Data != null)
                        {
                            rules.Decode(rulesTable.Data);
                        }
                    }
                }
            }

            return rules;
        }

        public void SaveRules(Data.Rules item)
        {
            lock (locker)
            {
                // Keep a copy in memory for future gets
                rules = item;

                // Rules carry no Dirty flag and no notification is raised; the encoded cache is
                // written over the stored row.
                var rulesTable = new ObdeTec.Data.RulesTable();
                rulesTable.Data = rules.Encode();
                database.Update(rulesTable);
            }
        }
        #endregion

        #region AppData Operations

        /// <summary>
        /// Not cached: each call reads the row again, so callers edit the object they got and pass
        /// it back to SaveAppData.
        /// </summary>
        public Data.AppData GetAppData()
        {
            lock (locker)
            {
                // Return the application data
                return database.Table<ObdeTec.Data.AppData>().FirstOrDefault(x => x.ID == 1);
            }
        }

        public void SaveAppData(Data.AppData item)
        {
            lock (locker)
            {
                database.Update(item);
            }
        }
        #endregion

        #region Analytics metrics
        // Save a metric in the database
        public void RecordMetric(Data.Metric m)
        {
            // Any exception from the insert or from a subscriber is swallowed, so recording a
            // metric never fails the caller.
            try
            {
                lock (locker)
                {
                    if (database != null && m != null)
                    {
                        // The timestamp is set here in UTC, overwriting whatever the caller set.
                        m.Date = DateTime.UtcNow;
                        database.Insert(m);
                    }
                }
                // Subscribers are notified even when nothing was inserted because the database or
                // metric was null.
                PushDataChanged();
            }
            catch (Exception)
            {
            }
        }

        public List<Data.Metric> GetMetrics()
        {
            lock (locker)
            {
                return database.Table<ObdeTec.Data.Metric>().Select(i => i).ToList();
            }
        }

        /// <summary>
        /// The single delete is wrapped in a transaction; an ID with no row deletes nothing.
        /// </summary>
        public void DeleteMetric(int id)
        {
            lock (locker)
            {
                // Use the orm to delete a row
                database.BeginTransaction();

                database.Execute("DELETE FROM Metric WHERE ID = ?", id);

                database.Commit();
            }
        }

        public void UpdateMetric(Data.Metric m)
        {
            try
            {
                lock (locker)
                {
                    // Metrics with a negative ID are skipped, and errors are swallowed as in
                    // RecordMetric; no notification is raised.
                    if (database != null && m != null && m.ID >= 0)
                    {
                        database.Update(m);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void RecordMetaData(Data.MetaData m)
        {
            // Unlike RecordMetric this has no null checks and no try, so a null argument or
            // database error reaches the caller.
            lock (locker)
            {
                m.Date = DateTime.UtcNow;
                database.Insert(m);
            }
            PushDataChanged();
        }

        public List<Data.MetaData> GetMetaData()
        {
            lock (locker)
            {
                return database.Table<ObdeTec.Data.MetaData>().Select(i => i).ToList();
            }
        }

        public void DeleteMetaData(int id)
        {
            lock (locker)
            {
                // Use the orm to delete a row
                database.BeginTransaction();

                database.Execute("DELETE FROM MetaData WHERE ID = ?", id);

                database.Commit();
            }
        }

        #endregion

        #region Lock Screen

        public Data.LockScreenMessage GetNextLockScreenMessage()
        {
            lock (locker)
            {
                // Returns whichever message the query yields first, or null when the table is
                // empty; callers remove it with DeleteLockScreenMessage once used.
                return database.Table<ObdeTec.Data.LockScreenMessage>().FirstOrDefault();
            }
        }

        public void DeleteLockScreenMessage(int id)
        {
            lock (locker)
            {
                // Use the orm to delete a row
                database.BeginTransaction();

                database.Execute("DELETE FROM LockScreenMessage WHERE ID = ?", id);

                database.Commit();
            }
        }
        public void SaveLockScreenMessage(Data.LockScreenMessage item)
        {
            // On any platform other than Android the message is dropped without being stored.
            if (Device.OS == TargetPlatform.Android)
            {
                lock (locker)
                {
                    // ID 0 means a message that was never stored, so it is inserted; otherwise the
                    // existing row is updated.
                    if (item.ID != 0)
                    {
                        database.Update(item);
                    }
                    else
                    {
                        database.Insert(item);
                    }
                }
            }
        }
        #endregion

        #region Advert Data Operations
        public List<Data.Advert> GetAdverts()
        {
            lock (locker)
            {
                return database.Table<ObdeTec.Data.Advert>().Select(i => i).ToList();
            }
        }
        // Get the advert for a specific id
        public Data.Advert GetAdvert(int id)
        {
            lock (locker)
            {
                return database.Table<ObdeTec.Data.Advert>().FirstOrDefault(x => x.ID == id);
            }
        }

        public int SaveAdvert(Data.Advert item)
        {
            lock (locker)
            {
                // The return value is the count that Update or Insert reports, not the advert's
                // ID.
                if (item.ID != 0)
                {
                    return database.Update(item);
                }
                else
                {
                    return database.Insert(item);
                }
            }
        }

        public void DeleteAdvert(Data.Advert item)
        {
            lock (locker)
            {
                // Use the orm to delete a row
                database.BeginTransaction();

                database.Execute("DELETE FROM Advert WHERE ID = ?", item.ID);
                
                // The advert and its image row are removed in one transaction, keyed by the
                // advert's AdvertImage_ID.
                database.Execute("DELETE FROM AdvertImage WHERE ID = ?", item.AdvertImage_ID);
                
                database.Commit();
            }
        }

        public Data.AdvertImage GetAdvertImage(int id)
        {
            lock (locker)
            {
                return database.Table<ObdeTec.Data.AdvertImage>().FirstOrDefault(x => x.ID == id);
            }
        }

        public int SaveAdvertImage(Data.AdvertImage item)
        {
            lock (locker)
            {
                // An update returns what Update reports, while an insert returns item.ID, so a new
                // image's key reaches the caller to link it to an advert.
                if (item.ID != 0)
                {
                    return database.Update(item);
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        #endregion

        public void Reset()
        {
            lock (locker)
            {
                // Use the orm to empty the main tables
                database.BeginTransaction();

                // Only the profile, amount, limits and impression tables are emptied; rules, app
                // data, metrics, lock-screen messages and adverts stay, as does the rules cache.
                database.Execute("DELETE FROM ProfileTable");
                database.Execute("DELETE FROM AmountTable");
                database.Execute("DELETE FROM LimitsTable");
                database.Execute("DELETE FROM ImpressionHistoryTable");
                
                database.Commit();

                // Clear our cached copy
                amount = null;
                profile = null;
                limits = null;
                impressionHistory = null;

                // Blank profile and limits rows are recreated so the single-row getters and savers
                // still find a row after the wipe.
                var profileTable = new ObdeTec.Data.ProfileTable();
                database.Insert(profileTable);

                var limitsTable = new ObdeTec.Data.LimitsTable();
                database.InsertOrReplace(limitsTable);
            }
        }

        #region Limit Operations

        /// <summary>
        /// Get Limits
        /// </summary>
        public Data.Limit GetLimits()
        {
            lock (locker)
            {
                if (limits == null)
                {
                    // Lazily decodes row ID 1 once; later calls return the cache, or a new empty
                    // Limit if the row had no data.
                    limits = new ObdeTec.Data.Limit(crypto);

                    var limitsTable = database.Table<ObdeTec.Data.LimitsTable>().FirstOrDefault(x => x.ID == 1);

                    if (limitsTable != null)
                    {
                        if (limitsTable.Data != null)
                        {
                            limits.Decode(limitsTable.Data);
                        }
                    }
                }
            }

            return limits;
        }

        /// <summary>
        /// Save the limits
        /// </summary>
        /// <param name="item">Limit instance</param>
        /// <param name="dirty">True if modified limit should be flushed to disk</param>
        public void SaveLimits(Data.Limit item, bool dirty = true)
        {
            lock (locker)
            {
                // Keep a copy in memory for future gets
                limits = item;

                // Writes a new row object each time, and Dirty is set straight from the argument,
                // not kept sticky as in SaveProfile.
                var limitsTable = new ObdeTec.Data.LimitsTable();
                limitsTable.Data = limits.Encode();
                limitsTable.Dirty = dirty;
                database.Update(limitsTable);
            }

            if (dirty)
            {
                PushChangedObservers();
            }
        }

        public ObdeTec.Data.Limit GetLimitsIfDirty()
        {
            lock (locker)
            {
                var limitsTable = database.Table<ObdeTec.Data.LimitsTable>().FirstOrDefault(x => x.ID == 1);

                // Null is returned unless the row exists, holds data and is marked dirty; a filled
                // cache is returned as is.
                if (limitsTable != null && limitsTable.Data != null && limitsTable.Dirty)
                {
                    if (limits == null)
                    {
                        limits = new ObdeTec.Data.Limit(crypto);
                        limits.Decode(limitsTable.Data);
                    }
                    return limits;
                }
                else
                {
                    // Failed or not dirty
                    return null;
                }
            }
        }

        public void ClearDirtyLimits(ObdeTec.Data.Limit item)
        {
            lock (locker)
            {
                // Be sure we are clearing dirty on the right object
                if (limits.IsEqual(item))
                {
                    // Written only when the cached limits still equal the uploaded item, so
                    // changes made after the upload snapshot remain dirty.
                    var limitsTable = new ObdeTec.Data.LimitsTable();
                    limitsTable.Data = limits.Encode();
                    limitsTable.Dirty = false;
                    database.Update(limitsTable);
                }
            }
        }

        #endregion

        #region Min Max Impression Operations

        /// <summary>
        /// Get Impression History
        /// </summary>
        public Data.ImpressionHistory GetImpressionHistory()
        {
            lock (locker)
            {
                if (impressionHistory == null)
                {
                    impressionHistory = new ObdeTec.Data.ImpressionHistory(crypto);
                    // Loads the newest impression row by highest ID into the cache; with no row
                    // the cache holds a fresh object.
                    var impressionTable = database.Table<ObdeTec.Data.ImpressionHistoryTable>().OrderByDescending(x => x.ID).FirstOrDefault();
                    if (impressionTable != null)
                    {
                        if (impressionTable.Data != null)
                        {
                            impressionHistory.ID = impressionTable.ID;
                            impressionHistory.Decode(impressionTable.Data);
                        }
                    }
                }
            }

            return impressionHistory;
        }

        /// <summary>
        /// Save the impression history
        /// </summary>
        /// <param name="item">ImpressionHistory instance</param>
        /// <param name="dirty">True if modified impression history should be flushed to disk</param>
        public void SaveImpressionHistory(Data.ImpressionHistory item, bool dirty = true)
        {
            lock (locker)
            {
                // Keep a copy in memory for future gets
                impressionHistory = item;

                var impHistTable = new ObdeTec.Data.ImpressionHistoryTable();

                impHistTable.ID = item.ID;
                impHistTable.Data = impressionHistory.Encode();
                impHistTable.Dirty = dirty;

                // Same scheme as SaveAmount: ID -1 inserts a new row and any other ID updates that
                // row, then the row's key is copied back to the cached object.
                if (item.ID == -1)
                {
                    database.Insert(impHistTable);
                }
                else
                {
                    database.Update(impHistTable);
                }

                // Make sure we have the latest id if we just inserted a row
                impressionHistory.ID = impHistTable.ID;
            }

            if (dirty)
            {
                PushChangedObservers();
            }
        }

        // Update the existing impression with new row
        public Data.ImpressionHistory InsertImpressionHistoryRow()
        {
            lock (locker)
            {
                // Keep a copy in memory for future gets
                impressionHistory = new ObdeTec.Data.ImpressionHistory(crypto);

                // Saved with the default dirty true, so a row is written and subscribers are
                // notified; the nested lock is re-entered on the same thread.
                SaveImpressionHistory(impressionHistory);

                return impressionHistory;
            }
        }


        // Get impression history for upload
        public List<Data.ImpressionHistory> GetImpressionHistoryIfDirty()
        {
            lock (locker)
            {
                // Gathers every dirty impression row, decoded with its ID, for upload; returns
                // null when none are dirty.
                var impHists = database.Table<ObdeTec.Data.ImpressionHistoryTable>().Select(i => i).Where(x => x.Dirty == true).ToList();

                if (impHists != null && impHists.Count > 0)
                {
                    List<Data.ImpressionHistory> rows = new List<Data.ImpressionHistory>();

                    foreach (ObdeTec.Data.ImpressionHistoryTable r in impHists)
                    {
                        var row = new ObdeTec.Data.ImpressionHistory(crypto);
                        row.ID = r.ID;
                        row.Decode(r.Data);
                        rows.Add(row);
                    }

                    return rows;
                }
                else
                {
                    // failed or not dirty
                    return null;
                }
            }
        }

        public void ClearDirtyImpressionHistory(Data.ImpressionHistory item)
        {
            lock (locker)
            {
                // Be sure we are clearing dirty on the right object
                bool go = true;
                // As with amounts, the clear is skipped only when the cache is the same row and
                // differs from the uploaded item.
                if (impressionHistory != null && impressionHistory.ID == item.ID && !impressionHistory.IsEqual(item))
                {
                    go = false;
                }

                if (go)
                {
                    var impHistTable = new ObdeTec.Data.ImpressionHistoryTable();
                    impHistTable.ID = item.ID;
                    impHistTable.Data = item.Encode();
                    impHistTable.Dirty = false;
                    database.Update(impHistTable);
                }
            }
        }

        #endregion

        /// <summary>
        /// Limit impression history count to a maximum number of records. This is expected to be called
        /// after a successful impression record upload to remove any older records no longer needed
        /// to be stored locally.
        /// </summary>
        /// <param name="count">max number of records to store</param>
        public void LimitImpressionRecords(int count)
        {
            lock (locker)
            {
                // Keeps the count rows with the highest IDs. For example, with IDs 1 to 5 and
                // count 3, rows 1 and 2 are deleted; a count of 0 empties the table.
                database.BeginTransaction();

                // Delete all but the last "count" records
                database.Execute("DELETE FROM ImpressionHistoryTable WHERE ID NOT IN " +
                    "(SELECT ID FROM ImpressionHistoryTable ORDER BY ID DESC LIMIT ?)", count);

                database.Commit();
            }
        }

        /// <summary>
        /// Get Impression history count for a specific start date and limit. Used to determine whether
        /// to show the add other reminder notification and count the impressions.
        /// </summary>
        /// <param name="startDate">starting date time</param>
        /// <param name="limit">number of days after the starting date</param>
        public int GetImpressionHistoryCount(DateTime startDate, int limit)
        {
            // impressionCount sums matching rows; firstRowDaysOld stays -1 until a row dated on or
            // after startDate is found.
            int impressionCount = 0;
            int firstRowDaysOld = -1;

            // Get Country time today
            DateTime today = Utils.TimeNow();

            lock (locker)
            {
                // Rows are visited in the order the query returns them, and that order decides
                // which row sets firstRowDaysOld.
                var impHists = database.Table<ObdeTec.Data.ImpressionHistoryTable>().Select(i => i).ToList();

                if (impHists != null)
                {
                    if (impHists.Count > 0)
                    {
                        ObdeTec.Data.ImpressionHistory underTest = new ObdeTec.Data.ImpressionHistory(crypto);

                        foreach (ObdeTec.Data.ImpressionHistoryTable q in impHists)
                        {
                            underTest.Decode(q.Data);

                            // Only the first qualifying row's age is recorded; it is later
                            // compared with limit to decide whether enough days have passed.
                            if (firstRowDaysOld == -1)
                            {
                                // Check for the age of the first record that matters
                                // if no records on or after this date then...
                                if ((underTest.GetDate()).Date >= startDate.Date)
                                {
                                    // Record the time stamp for the first record that matters
                                    firstRowDaysOld = (int)(today - underTest.GetDate()).TotalDays;
                                }
                            }

                            // Compute days older then "now" for the given row
                            int underTestDaysOld = (int)(today - underTest.GetDate()).TotalDays;

                            // Is this record newer then the specified days old and on or after the start date
                            if (underTestDaysOld <= limit && underTest.GetDate() >= startDate)
                            {
                                // A row counts when it is at most limit whole days old and its
                                // timestamp is not before startDate. For example, with limit 7,
                                // rows 2 and 6 days old are added and a row 9 days old is not.
                                impressionCount += underTest.ImpressionCount;
                            }
                        }
                    }
                    else
                    {
                        // fail, no rows found; default to new user
                        return -1;
                    }
                }
                else
                {
                    // Fail (assume new user)
                    return -1;
                }
            }

            // -1 also comes back when no row reached startDate, since firstRowDaysOld is then
            // still -1. For example, with limit 7, a first qualifying row 3 days old gives -1,
            // while one 10 days old returns the sum.
            if (firstRowDaysOld < limit)
            {
                // number of days for an impression has not yet gone by
                return -1;
            }
            else
            {
                return impressionCount;
            }
        }

        public void LogImpressionHistoryTable()
        {
            // Writes one log line per stored impression row, giving its decoded ImpressionCount.
            App.LogMessage(string.Empty, ">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> Impression Records");
            lock (locker)
            {

                List<ObdeTec.Data.ImpressionHistoryTable> impHists =
                    database.Table<ObdeTec.Data.ImpressionHistoryTable>().Select(i => i).ToList();

                foreach (ObdeTec.Data.ImpressionHistoryTable q in impHists)
                {
                    ObdeTec.Data.ImpressionHistory underTest = new ObdeTec.Data.ImpressionHistory(crypto);
                    underTest.Decode(q.Data);
                    App.LogMessage(string.Empty, underTest.ImpressionCount.ToString());
                }
            }
        }

        #region Database Change Notifications

        // A generic sort of way to observe data changes
        public event Action DataChangedObservers = delegate{};
        public void DataChanged()
        {
            // The event is copied to a local before the null check, so another thread removing a
            // handler between the check and the call cannot make it null. It starts as an empty
            // delegate, so it is non-null unless set to null.
            var observers = DataChangedObservers;
            if (null != observers)
            {
                observers();
            }
        }

        // Call this external observers who actually need to do something to the database
        public event Action PushChangedObservers = delegate{};
        public void PushDataChanged()
        {
            // Raises PushChangedObservers; RecordMetric and RecordMetaData notify through here,
            // while the savers call the event directly.
            var observers = PushChangedObservers;
            if (null != observers)
            {
                observers();
            }
        }
        #endregion
    }
}
