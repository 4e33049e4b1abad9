/*
 * Checks what ObdeTecDatabase and ShopAndSaveDatabase keep. Each test gets its own database file
 * and a Crypto built from a new phone number's password. Open destroys the database singleton and
 * initialises it again on that file. Passing existing=true makes it read back what an earlier Open
 * wrote, and that is how the tests model a restart. The dirty-row tests check that saved data
 * stays marked unsent until the matching ClearDirty call, and that the mark survives a reopen. The
 * last tests check how savings are totalled per cycle and how card-linked offers are deleted.
 */
using System;
using System.IO;
using ObdeTec;
using ObdeTec.Android;
using ObdeTec.ShopAndSave;
using SQLite;
using Xunit;

namespace ObdeTec.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// A new GUID name per instance, and xUnit makes one instance per test, so tests never
        /// share a file.
        /// </summary>
        readonly string path = Path.Combine(Path.GetTempPath(), "obdetec-tests", Guid.NewGuid().ToString("N") + ".db");
        readonly ICrypto crypto;

        public DatabaseTests()
        {
            crypto = new Crypto(Utils.Password(TestPhone.NewNumber()));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The first open passes existing false, as on a first install.
            Open(false);
        }

        void Open(bool existing)
        {
            // Destroy drops the singleton so Instance builds a new one bound to the connection
            // given here.
            ObdeTecDatabase.Destroy();
            ObdeTecDatabase.Instance().Init(new SQLiteConnection(path), existing, crypto);
        }

        [Fact]
        public void ProfileAndLimitsAreKeptAcrossRestartsAndStayDirtyUntilSent()
        {
            var profile = ObdeTecDatabase.Instance().GetProfile();
            profile.PhoneNumber = 5551230000;
            profile.TCAcceptedVersion = 3;
            profile.SetEarningsEndDate(new DateTime(2026, 4, 1, 0, 0, 0, DateTimeKind.Utc));
            ObdeTecDatabase.Instance().SaveProfile(profile);
            var limits = ObdeTecDatabase.Instance().GetLimits();
            limits.SwipesPerSwipeMinutesCounter = 4;
            ObdeTecDatabase.Instance().SaveLimits(limits);

            // After a restart the unsent profile and limits are read back from their rows.
            Open(true);
            // The values come back after the reopen, so they were written to the rows and not only
            // held in memory.
            Assert.Equal(4, ObdeTecDatabase.Instance().GetLimitsIfDirty().SwipesPerSwipeMinutesCounter);
            var reread = ObdeTecDatabase.Instance().GetProfileIfDirty();
            Assert.Equal(5551230000, reread.PhoneNumber);
            Assert.Equal(3, reread.TCAcceptedVersion);
            // DateTime equality compares ticks only, so the UTC kind set earlier does not affect
            // this comparison.
            Assert.Equal(new DateTime(2026, 4, 1), reread.GetEarningsEndDate());

            ObdeTecDatabase.Instance().ClearDirtyProfile(reread);
            Assert.Null(ObdeTecDatabase.Instance().GetProfileIfDirty());
        }

        [Fact]
        public void EachCycleHasItsOwnAmountRowAndOnlyDirtyRowsAreSent()
        {
            var first = ObdeTecDatabase.Instance().GetNewAmount();
            first.EarningsEndDate = 100;
            first.SwipeCount = 7;
            ObdeTecDatabase.Instance().SaveAmount(first);
            // The first cycle is cleared, so only the second should come back as dirty.
            ObdeTecDatabase.Instance().ClearDirtyAmount(first);

            var second = ObdeTecDatabase.Instance().GetNewAmount();
            second.EarningsEndDate = 200;
            ObdeTecDatabase.Instance().SaveAmount(second);
            // The second save updates the same row: there are still two rows after the reopen, and
            // SurveyAmount 50 is kept.
            second.SurveyAmount = 50;
            ObdeTecDatabase.Instance().SaveAmount(second);

            Open(true);
            Assert.Equal(2, ObdeTecDatabase.Instance().GetAmounts().Count);
            // GetAmount gives the latest cycle, the one with EarningsEndDate 200.
            var current = ObdeTecDatabase.Instance().GetAmount();
            Assert.Equal(200, current.EarningsEndDate);
            Assert.Equal(50, current.SurveyAmount);
            var dirty = Assert.Single(ObdeTecDatabase.Instance().GetAmountsIfDirty());
            Assert.Equal(200, dirty.EarningsEndDate);
        }

        [Fact]
        public void TheServersVideoCreditIsKeptAndAnOlderRulesRecordIsUpgraded()
        {
            var rules = ObdeTecDatabase.Instance().GetRules();
            rules.VideoCredit = 5;
            ObdeTecDatabase.Instance().SaveRules(rules);
            Open(true);
            Assert.Equal(5, ObdeTecDatabase.Instance().GetRules().VideoCredit);

            // A version 8 record ends before the video credit
            using (var db = new SQLiteConnection(path))
            {
                // Edits the file through a separate connection: row 1's record is decrypted, loses
                // its last 4 bytes and is encrypted again with the same crypto.
                var row = db.Get<ObdeTec.Data.RulesTable>(1);
                var bytes = crypto.Decrypt(row.Data);
                row.Data = crypto.Encrypt(bytes.AsSpan(0, bytes.Length - 4).ToArray());
                db.Update(row);
                // user_version 8 marks the file as the older layout; the next Open is expected to
                // upgrade it and set VideoCredit to 1.
                db.Execute("PRAGMA user_version = 8;");
            }
            Open(true);
            Assert.Equal(1, ObdeTecDatabase.Instance().GetRules().VideoCredit);
        }

        [Fact]
        public void RowsSentFirstAfterARestartAreCleared()
        {
            ObdeTecDatabase.Instance().SaveAmount(ObdeTecDatabase.Instance().GetNewAmount());
            ObdeTecDatabase.Instance().InsertImpressionHistoryRow();

            Open(true);
            foreach (var amount in ObdeTecDatabase.Instance().GetAmountsIfDirty())
                ObdeTecDatabase.Instance().ClearDirtyAmount(amount);
            foreach (var history in ObdeTecDatabase.Instance().GetImpressionHistoryIfDirty())
                ObdeTecDatabase.Instance().ClearDirtyImpressionHistory(history);
            // When nothing is dirty, both calls give null rather than an empty list.
            Assert.Null(ObdeTecDatabase.Instance().GetAmountsIfDirty());
            Assert.Null(ObdeTecDatabase.Instance().GetImpressionHistoryIfDirty());
        }

        [Fact]
        public void ShopSavingsCountForTheCycleThatEndsOnTheSameDate()
        {
            // Four savings are saved: two cardLinkedOffers entries and one affiliateOffers entry
            // for the cycle ending at end, and one affiliate entry for the cycle starting at end.
            var end = new DateTime(2026, 4, 1, 0, 0, 0, DateTimeKind.Utc);
            var db = ShopAndSaveDatabase.Instance();
            db.UpdateOrAddSavings(new Saving { SaveCycleFrom = end.AddMonths(-1), SaveCycleTo = end, Category = "cardLinkedOffers", TotalSavedCents = 100 });
            // A second entry for the same cycle and category replaces the 100 instead of adding to
            // it, so that category's total is 250.
            db.UpdateOrAddSavings(new Saving { SaveCycleFrom = end.AddMonths(-1), SaveCycleTo = end, Category = "cardLinkedOffers", TotalSavedCents = 250 });
            db.UpdateOrAddSavings(new Saving { SaveCycleFrom = end.AddMonths(-1), SaveCycleTo = end, Category = "affiliateOffers", TotalSavedCents = 50 });
            db.UpdateOrAddSavings(new Saving { SaveCycleFrom = end, SaveCycleTo = end.AddMonths(1), Category = "affiliateOffers", TotalSavedCents = 70 });

            // 250 + 50 = 300 for the cycle ending at end; the 70 belongs to the cycle that starts
            // on that date.
            Assert.Equal(300, db.GetCurrentBillCycleSavings(end.ToFileTimeUtc()));
            Assert.Equal(250, db.GetCurrentBillCycleSavings(end.ToFileTimeUtc(), "cardLinkedOffers"));
            // Over all cycles, 250 + 50 + 70 = 370.
            Assert.Equal(370, db.GetTotalSavings());
        }

        [Fact]
        public void DeletingACardLinkedOfferKeepsTheOthers()
        {
            var db = ShopAndSaveDatabase.Instance();
            var coffee = new CardLinkedOffer { Id = "coffee", CardTypes = "visa", ExpiryDate = DateTime.UtcNow.AddDays(1) };
            db.AddCardLinkedOffer(coffee);
            db.AddCardLinkedOffer(new CardLinkedOffer { Id = "cinema", CardTypes = "visa", ExpiryDate = DateTime.UtcNow.AddDays(1) });

            // Only the offer passed in is removed; the other offer with the same card type must
            // remain.
            db.DeleteCardLinkedOffer(coffee);
            Assert.Null(db.GetCardLinkedOffer("coffee"));
            Assert.NotNull(db.GetCardLinkedOffer("cinema"));
        }
    }
}
