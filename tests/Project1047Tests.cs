/*
 * xUnit tests of CDAProject1047's user list, its modification key and its model scenario list,
 * plus a dynamic query that ignores user permission. The constructor keeps only user 1 and inserts
 * users 2 to 5 with fixed IDs, roles and statuses, so the asserts can name them; it also empties
 * Model_Scenario. Each test then calls the library as user 1 or user 2 and compares IDs, names and
 * counts.
 */
using System.Linq;
using Base.Business.Entities;
using Project1047.Business.Entities;
using Project1047.Data.DataAccess;
using Xunit;

namespace Project1047.Tests
{
    public class Project1047Tests
    {
        /// <summary>
        /// User 1 is the only user the constructor keeps; the last test shows the library treats it
        /// as the administrator.
        /// </summary>
        private const int AdminUserID = 1;
        private const int ManagerUserID = 2;
        private readonly CDAProject1047 data = new CDAProject1047();

        public Project1047Tests()
        {
            TestDb.Execute("DELETE FROM Users WHERE User_ID <> @Admin", ("@Admin", AdminUserID));
            TestDb.Execute("DELETE FROM Model_Scenario");
            // maria has role 2 and the others role 3; bob is the one with status 2, and dave is
            // the one marked deleted.
            TestDb.Execute(@"INSERT INTO Users (User_ID, Username, Email, UserRole_ID, UserAccountStatus_ID, Is_Deleted, Is_Request_Access_Email) VALUES
                (2, 'maria', 'maria@corp.example', 2, 1, FALSE, FALSE),
                (3, 'bob', 'bob@corp.example', 3, 2, FALSE, TRUE),
                (4, 'carol', 'carol@home.example', 3, 1, FALSE, FALSE),
                (5, 'dave', 'dave@corp.example', 3, 3, TRUE, FALSE)");
        }

        [Fact]
        public void UserListFiltersSortsAndPagesWithRoleAndStatusNames()
        {
            // Sorted by Username descending with one user to a page, page 2 holds the second of
            // the two matches.
            CUserItem1047s users = data.UserGetByForeignKeyFilterV2(AdminUserID, 0, "", "corp", -1, "", 0, enColCUserItem1047.Username, false, 1, 2);

            CUserItem1047 bob = Assert.Single(users);
            // Role 3 and status 2 come back by name, as "User" and "Pending".
            Assert.Equal((3, "bob", "User", "Pending", true), (bob.UserID, bob.Username, bob.UserRoleName, bob.UserAccountStatusName, bob.IsRequestAccessEmail));
            Assert.Equal(2, users.NumItems);

            // "car" in the sixth argument finds carol alone.
            users = data.UserGetByForeignKeyFilterV2(AdminUserID, -1, "", "", 0, "car", 0, enColCUserItem1047.UserID, true, 10, 1);
            Assert.Equal(new[] { "carol" }, users.Select(u => u.Username));
        }

        [Fact]
        public void RoleAccessFilterHidesUsersAboveTheCallersLevel()
        {
            // With 1 in the seventh argument, the role 2 caller sees every user but the
            // administrator, user 1.
            CUserItem1047s users = data.UserGetByForeignKeyFilterV2(ManagerUserID, -1, "", "", -1, "", 1, enColCUserItem1047.UserID, true, 10, 1);
            Assert.Equal(new[] { 2, 3, 4, 5 }, users.Select(u => u.UserID));

            users = data.UserGetByForeignKeyFilterV2(ManagerUserID, -1, "", "", -1, "", 0, enColCUserItem1047.UserID, true, 10, 1);
            // With 0 in the seventh argument, all five users are counted, the administrator
            // included.
            Assert.Equal(5, users.NumItems);
        }

        [Fact]
        public void ModificationKeyIsTheUsersOrEmptyForAnUnknownUser()
        {
            // The key is written with raw SQL because no library call in these tests sets it.
            TestDb.Execute("UPDATE Users SET Modification_Key = 'key-of-bob' WHERE User_ID = 3");

            Assert.Equal("key-of-bob", data.GetUserModificationKey(3));
            // An unknown user gives an empty string, not null.
            Assert.Equal("", data.GetUserModificationKey(999));
        }

        [Fact]
        public void ModelScenarioListFiltersSortsAndCounts()
        {
            TestDb.Execute(@"INSERT INTO Model_Scenario (ModelScenario_ID, Name, Model_ID, User_ID, Share_Type_ID, Is_Default) VALUES
                (1, 'Base case', 'M1', 2, 1, TRUE), (2, 'High growth', 'M1', 2, 1, FALSE),
                (3, 'Low growth', 'M1', 3, 1, FALSE), (4, 'Low growth shared', 'M2', 2, 2, FALSE)");

            // Model M1 and "growth" leave scenarios 2 and 3; sorted by Name descending, "Low
            // growth" comes before "High growth".
            CEModelScenarios scenarios = data.ModelScenarioGetByForeignKey1047(AdminUserID, 1, null, null, "M1", "growth", enColModelScenario.Name, false, 10, 1);
            Assert.Equal(new[] { 3, 2 }, scenarios.Select(s => s.ModelScenarioID));
            Assert.Equal(2, scenarios.NumItems);

            // These arguments narrow the rows to scenario 2 alone, whose columns are then checked,
            // the short Share_Type_ID included.
            scenarios = data.ModelScenarioGetByForeignKey1047(AdminUserID, 1, 2, 0, "", null, enColModelScenario.ModelScenarioID, true, 10, 1);
            CEModelScenario high = Assert.Single(scenarios);
            Assert.Equal(("High growth", "M1", 2, (short)1, false), (high.Name, high.ModelID, high.UserID, high.ShareTypeID, high.IsDefault));
        }

        [Fact]
        public void DynamicQueryIgnoringUserPermissionRunsAsTheAdministrator()
        {
            var resources = new CDAProductResource1047();
            // This class shares the table with ProductResource1047Tests, so it empties it itself.
            TestDb.Execute("DELETE FROM ProductResource1047");
            resources.Save(AdminUserID, new CEProductResource1047 { Name = "admin's", URL = "http://a", DisplayName = "A", DisplayOrder = 1, IsEnabled = true }, null);
            resources.Save(ManagerUserID, new CEProductResource1047 { Name = "maria's", URL = "http://m", DisplayName = "M", DisplayOrder = 2, IsEnabled = true }, null);
            var ownRows = new QueryAction<CEProductResource1047>("Updated_By = @Auth_User_ID", true);

            // The caller is user 2, yet the admin's row is found: with IgnoreUserPermission set,
            // @Auth_User_ID is bound to the administrator.
            Assert.Equal(new[] { "admin's" }, resources.PerformActionMultiple(ManagerUserID, ownRows).Select(r => r.Name));
        }
    }
}
