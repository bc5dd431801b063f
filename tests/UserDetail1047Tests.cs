/*
 * xUnit tests that run CDAUserDetail1047 against the database. Here the key is a UserID that the
 * caller chooses, not one that is generated. The constructor empties the table before each test,
 * and each test saves its rows through the Save helper before it checks versions, deletes, the
 * per-user read, keyword search and a dynamic query.
 */
using System;
using System.Data;
using System.Linq;
using Project1047.Business.Entities;
using Project1047.Data.DataAccess;
using Welravia.Library.Entities;
using Xunit;

namespace Project1047.Tests
{
    public class UserDetail1047Tests
    {
        /// <summary>
        /// Acting user of every call; the first test expects UpdatedBy to hold it.
        /// </summary>
        private const int AuthUserID = 5;
        private readonly CDAUserDetail1047 data = new CDAUserDetail1047();

        public UserDetail1047Tests()
        {
            TestDb.Execute("DELETE FROM User_Detail1047");
        }

        private CEUserDetail1047 Save(int userID, string title)
        {
            // The UserID given here is the key, and the first Save for it inserts a row.
            return data.Save(AuthUserID, new CEUserDetail1047 { UserID = userID, Title = title }, null);
        }

        [Fact]
        public void SaveInsertsThenUpdatesTheSameUserAndRefusesAStaleVersion()
        {
            CEUserDetail1047 saved = Save(11, "Dr");
            Assert.Equal(1, saved.TransactionID);

            saved.Title = "Prof";
            // Saving the same UserID again at version 1 updates the row and raises its version to
            // 2.
            data.Save(AuthUserID, saved, null);
            Assert.Equal((11, 2), (saved.UserID, saved.TransactionID));

            // A fresh object that still carries version 1 is stale against the row's version 2, so
            // Save throws, and the read below still sees "Prof".
            var stale = new CEUserDetail1047 { UserID = 11, Title = "Mr", TransactionID = 1 };
            Assert.ThrowsAny<Exception>(() => data.Save(AuthUserID, stale, null));

            CEUserDetail1047 read = data.GetByPrimaryKey(AuthUserID, 11);
            Assert.Equal(("Prof", (int?)2, (int?)AuthUserID), (read.Title, read.TransactionID, read.UpdatedBy));
            // The update sets DateModified.
            Assert.NotNull(read.DateModified);
        }

        [Fact]
        public void DeleteRemovesTheRow()
        {
            CEUserDetail1047 saved = Save(12, "Ms");

            data.Delete(AuthUserID, saved, null);

            Assert.Null(data.GetByPrimaryKey(AuthUserID, 12));
        }

        [Fact]
        public void DeleteSeveralRollsAllBackWhenOneIsStale()
        {
            var details = new CEUserDetail1047s { Save(21, "a"), Save(22, "b") };
            // The row holds version 1, so 9 makes the first detail stale.
            details[0].TransactionID = 9;

            Assert.ThrowsAny<Exception>(() => data.Delete(AuthUserID, details, null));
            // Both rows remain, so the delete that did not fail was rolled back too.
            Assert.Equal(2, data.GetAll(AuthUserID).Count);

            details[0].TransactionID = 1;
            data.Delete(AuthUserID, details, null);
            Assert.Empty(data.GetAll(AuthUserID));
        }

        [Fact]
        public void GetByForeignKeyTakesTheRowsOfOneUser()
        {
            Save(31, "Dr");
            Save(32, "Mr");

            // The foreign key here is the user ID, so only user 32's row is returned, and NumItems
            // is 1.
            CEUserDetail1047s found = data.GetByForeignKey(AuthUserID, 32, enColUserDetail1047.Title, true, 10, 1);

            Assert.Equal(new[] { "Mr" }, found.Select(d => d.Title));
            Assert.Equal(1, found.NumItems);
        }

        [Fact]
        public void SearchesMatchTheKeywordInTitle()
        {
            Save(41, "Doctor");
            Save(42, "Director");
            Save(43, "Mister");

            // "tor" matches Doctor and Director but not Mister; page 2 of size 1 holds Director,
            // user 42.
            CEUserDetail1047s found = data.GetSearch(AuthUserID, "tor", 1, 2);
            Assert.Equal(new[] { 42 }, found.Select(d => d.UserID));
            Assert.Equal(2, found.NumItems);

            // Lower-case "doc" finds "Doctor", limited to user 41.
            found = data.GetSearchByForeignKey(AuthUserID, 41, "doc", 10, 1, enColUserDetail1047.UserID, true);
            Assert.Equal(new[] { 41 }, found.Select(d => d.UserID));

            // An empty keyword matches all three rows, and the limit of 2 keeps 41 and 42.
            Assert.Equal(new[] { 41, 42 }, data.GetSearchTop(AuthUserID, "", 2).Select(d => d.UserID));
        }

        [Fact]
        public void PerformActionMultipleRunsTheCallersQueryAndThrowsOnError()
        {
            Save(51, "Dr");
            Save(52, "Mr");

            var query = new QueryAction<CEUserDetail1047>("Title = @Title", false, new CSQLParam { Name = "@Title", Value = "Mr", DBType = SqlDbType.VarChar });
            CEUserDetail1047s found = data.PerformActionMultiple(AuthUserID, query);

            Assert.Equal(new[] { 52 }, found.Select(d => d.UserID));
            Assert.Equal(1, found.NumItems);
            // The unknown column makes the query fail with an exception instead of returning an
            // empty list.
            Assert.ThrowsAny<Exception>(() => data.PerformActionMultiple(AuthUserID, new QueryAction<CEUserDetail1047>("No_Such_Column = 1", false)));
        }
    }
}
