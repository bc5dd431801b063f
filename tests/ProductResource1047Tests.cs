/*
 * xUnit tests that run CDAProductResource1047 against the database. The constructor empties the
 * table before each test, because xUnit builds a new instance for every test method. Each test
 * saves its own rows through the Save helper and then checks how versions, deletes, paging,
 * keyword search and a caller's dynamic query behave.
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
    public class ProductResource1047Tests
    {
        private const int AuthUserID = 5;
        private readonly CDAProductResource1047 data = new CDAProductResource1047();

        public ProductResource1047Tests()
        {
            TestDb.Execute("DELETE FROM ProductResource1047");
        }

        private CEProductResource1047 Save(string name, string url, int displayOrder)
        {
            // DisplayName is the upper-cased name, so "manual" is read back as "MANUAL".
            var resource = new CEProductResource1047 { Name = name, URL = url, FileSize = 2048, DisplayName = name.ToUpper(), DisplayOrder = displayOrder, IsEnabled = true };
            return data.Save(AuthUserID, resource, null);
        }

        [Fact]
        public void SaveInsertsThenUpdatesAndGetByPrimaryKeyReadsItBack()
        {
            CEProductResource1047 saved = Save("manual", "http://files.example/manual.pdf", 1);
            // Save fills the new ID and the first version into the object it returns.
            Assert.True(saved.ProductResourceID > 0);
            Assert.Equal(1, saved.TransactionID);

            saved.Name = "manual v2";
            saved.FileSize = null;
            // The return value is ignored: the asserts show that Save updates the object passed
            // in.
            data.Save(AuthUserID, saved, null);
            Assert.Equal(2, saved.TransactionID);

            CEProductResource1047 read = data.GetByPrimaryKey(AuthUserID, saved.ProductResourceID);
            // GetByPrimaryKey hands back the Ext subclass, not the base entity.
            Assert.IsType<CEProductResource1047Ext>(read);
            Assert.Equal(("manual v2", "http://files.example/manual.pdf", (long?)null, "MANUAL", 1, true, (int?)2, (int?)AuthUserID),
                (read.Name, read.URL, read.FileSize, read.DisplayName, read.DisplayOrder, read.IsEnabled, read.TransactionID, read.UpdatedBy));
            Assert.NotNull(read.DateAdded);
            // The update changed the one existing row and added none.
            Assert.Single(data.GetAll(AuthUserID));
        }

        [Fact]
        public void DeleteRemovesTheRow()
        {
            CEProductResource1047 saved = Save("guide", "http://files.example/guide.pdf", 1);

            data.Delete(AuthUserID, saved, null);

            Assert.Null(data.GetByPrimaryKey(AuthUserID, saved.ProductResourceID));
        }

        [Fact]
        public void DeleteSeveralRollsAllBackWhenOneIsStale()
        {
            var resources = new CEProductResource1047s { Save("a", "http://a", 1), Save("b", "http://b", 2), Save("c", "http://c", 3) };
            // The row holds version 1, so 7 makes the third resource stale.
            resources[2].TransactionID = 7;

            Assert.ThrowsAny<Exception>(() => data.Delete(AuthUserID, resources, null));
            // All three rows remain, so the two deletes before the stale one were rolled back with
            // it.
            Assert.Equal(3, data.GetAll(AuthUserID).Count);

            resources[2].TransactionID = 1;
            data.Delete(AuthUserID, resources, null);
            Assert.Empty(data.GetAll(AuthUserID));
        }

        [Fact]
        public void GetByForeignKeySortsAndPagesWithTheTotalCount()
        {
            foreach (string name in new[] { "delta", "alpha", "echo", "charlie", "bravo" })
            {
                Save(name, "http://files.example/" + name, 1);
            }

            // Descending by Name gives echo, delta, charlie, bravo, alpha; page 2 of size 2 is
            // items 3 and 4, while NumItems still counts all 5.
            CEProductResource1047s page = data.GetByForeignKey(AuthUserID, enColProductResource1047.Name, false, 2, 2);

            Assert.Equal(new[] { "charlie", "bravo" }, page.Select(r => r.Name));
            Assert.Equal(5, page.NumItems);
        }

        [Fact]
        public void SearchesMatchTheKeywordInNameDisplayNameOrUrl()
        {
            Save("alpha", "http://files.example/a.pdf", 1);
            Save("beta", "http://other.example/b.pdf", 2);
            Save("files", "http://other.example/c.pdf", 3);

            CEProductResource1047s found = data.GetSearch(AuthUserID, "files", 10, 1);
            // alpha matches through its URL and files through its Name; beta's URL has no "files".
            Assert.Equal(new[] { "alpha", "files" }, found.Select(r => r.Name));
            Assert.Equal(2, found.NumItems);

            // A blank keyword matches all three rows. Sorted by DisplayOrder descending, page 1 of
            // size 1 holds only "files" (order 3), and NumItems is 3.
            found = data.GetSearchByForeignKey(AuthUserID, " ", 1, 1, enColProductResource1047.DisplayOrder, false);
            Assert.Equal(new[] { "files" }, found.Select(r => r.Name));
            Assert.Equal(3, found.NumItems);

            // Upper-case "OTHER" finds the lower-case URLs, and the limit of 1 keeps only the
            // first of the two matches.
            Assert.Equal(new[] { "beta" }, data.GetSearchTop(AuthUserID, "OTHER", 1).Select(r => r.Name));
        }

        [Fact]
        public void PerformActionMultipleRunsTheCallersQueryAndThrowsOnError()
        {
            Save("one", "http://one", 1);
            Save("two", "http://two", 2);
            Save("three", "http://three", 3);

            // The test supplies only @MinOrder; @Auth_User_ID has to be bound by the data access
            // class to the acting user.
            var query = new QueryAction<CEProductResource1047>("Display_Order >= @MinOrder AND Updated_By = @Auth_User_ID", false,
                new CSQLParam { Name = "@MinOrder", Value = 2, DBType = SqlDbType.Int });
            CEProductResource1047s found = data.PerformActionMultiple(AuthUserID, query);
            // Only "two" and "three" have a DisplayOrder of at least 2.
            Assert.Equal(new[] { "two", "three" }, found.Select(r => r.Name));
            Assert.Equal(2, found.NumItems);

            // The unknown column makes the database fail, and the error reaches the caller as an
            // exception.
            Assert.ThrowsAny<Exception>(() => data.PerformActionMultiple(AuthUserID, new QueryAction<CEProductResource1047>("No_Such_Column = 1", false)));
        }
    }
}
