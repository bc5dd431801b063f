// A short example of the library's calls against the database that PROJECT1047_CONNECTION_STRING names.
using System;
using Base.Business.Entities;
using Project1047;
using Project1047.Business.Entities;
using Project1047.Data.DataAccess;

// The administrator's ID is the acting user of every call below, and it is also the key of the
// user detail that is edited further down.
int adminID = CDAUser.GetAdminUserID();

var resources = new CDAProductResource1047();
// A resource without a ProductResourceID is inserted, so every run adds two more rows; the tests
// show that Save fills in a new ID and TransactionID 1.
resources.Save(adminID, new CEProductResource1047 { Name = "Installation guide", URL = "https://files.example/install.pdf", FileSize = 524288, DisplayName = "Install", DisplayOrder = 1, IsEnabled = true }, null);
// No FileSize is given, so it stays null, and the tests show that null is stored and read back as
// such.
resources.Save(adminID, new CEProductResource1047 { Name = "Release notes", URL = "https://files.example/notes.html", DisplayName = "Notes", DisplayOrder = 2, IsEnabled = true }, null);
// This gets the first page of up to 10 rows, sorted by Name ascending; NumItems counts the matches
// on all pages, not only these ten.
CEProductResource1047s page = resources.GetByForeignKey(adminID, enColProductResource1047.Name, true, 10, 1);
Console.WriteLine($"Product resources ({page.NumItems} in all):");
foreach (CEProductResource1047 resource in page)
{
    Console.WriteLine($"  #{resource.ProductResourceID} {resource.Name} {resource.URL} version {resource.TransactionID}");
}
// "guide" matches the Name "Installation guide", and it also matches any copies left by earlier
// runs.
Console.WriteLine($"Search 'guide': {resources.GetSearch(adminID, "guide", 10, 1).NumItems} found");

var userDetails = new CDAUserDetail1047();
// GetByPrimaryKey gives null when the user has no detail row, so a new entity keyed by the
// administrator's ID is made, and Save then inserts it.
CEUserDetail1047 detail = userDetails.GetByPrimaryKey(adminID, adminID) ?? new CEUserDetail1047 { UserID = adminID };
detail.Title = "Administrator of the examples";
userDetails.Save(adminID, detail, null);
foreach (CEUserDetail1047 found in userDetails.GetSearch(adminID, "examples", 10, 1))
{
    Console.WriteLine($"User detail of user {found.UserID}: {found.Title}, version {found.TransactionID}");
}

var project = new CDAProject1047();
// With these filter values and 0 in the seventh argument, the tests get every user back, deleted
// ones included. The results are sorted by Username ascending, 20 to a page.
CUserItem1047s users = project.UserGetByForeignKeyFilterV2(adminID, -1, "", "", -1, "", 0, enColCUserItem1047.Username, true, 20, 1);
Console.WriteLine($"Users ({users.NumItems} in all):");
foreach (CUserItem1047 user in users)
{
    Console.WriteLine($"  #{user.UserID} {user.Username} <{user.Email}> {user.UserRoleName}, {user.UserAccountStatusName}");
}
// A user with no such row gives an empty string, not null.
Console.WriteLine($"Modification key of the administrator: {project.GetUserModificationKey(adminID)}");
// The four nulls set none of the later filters; the tests narrow the list by passing a model ID
// and a name keyword in the last two of them.
CEModelScenarios scenarios = project.ModelScenarioGetByForeignKey1047(adminID, 1, null, null, null, null, enColModelScenario.Name, true, 20, 1);
Console.WriteLine($"Model scenarios shared with type 1: {scenarios.NumItems}");
foreach (CEModelScenario scenario in scenarios)
{
    Console.WriteLine($"  #{scenario.ModelScenarioID} {scenario.Name} (model {scenario.ModelID})");
}
