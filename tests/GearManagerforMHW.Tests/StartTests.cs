/*
 * Checks start-up through the text-screen Host: the configuration served by StubServer decides
 * whether the app is obsolete and whether the database is downloaded, and the failures tested here
 * show a toast and finish the activity. A database stored on an earlier start lets the build list
 * open when the server cannot be reached.
 */
using System.IO;
using AndroidStandIn;
using GearManagerforMHW.Activities;
using GearManagerforMHW.Net;
using Xunit;

namespace GearManagerforMHW.Tests
{
    public class StartTests
    {
        /// <summary>
        /// A configuration that the app accepts, with an app version that is not obsolete.
        /// </summary>
        const string Current = "{\"app_version\": 1, \"db_version\": 1}";

        [Fact]
        public void FirstStartStoresTheDatabaseAndShowsTheBuildList()
        {
            using var server = new StubServer();
            var screen = Phone.Start().Screen();
            Assert.Contains("[New build]", screen);
            // The stored database carries the served db_version.
            Assert.Equal(1, new StorageManager().DatabaseVersion);
        }

        [Fact]
        public void ObsoleteAppFinishesBeforeFetchingTheDatabase()
        {
            using var server = new StubServer(StubServer.Folder("{\"app_version\": 2, \"db_version\": 1}"));
            var screen = Phone.Start().Screen();
            Assert.Contains("toast: Your version of the application is obsolete!", screen);
            Assert.EndsWith("finished\n", screen);
            // -1 means no database version was stored, since the fetch never ran.
            Assert.Equal(-1, new StorageManager().DatabaseVersion);
        }

        [Fact]
        public void WithoutServerOnlyAStoredDatabaseOpensTheList()
        {
            var data = Phone.NewFolder();
            StubServer.Down();
            var screen = Phone.Start(data).Screen();
            Assert.Contains("toast: Error while downloading configuration file", screen);
            Assert.EndsWith("finished\n", screen);

            // One start with the server up stores the database in this folder.
            using (new StubServer()) Phone.Start(data);
            StubServer.Down();
            screen = Phone.Start(data).Screen();
            Assert.Contains("[New build]", screen);
            Assert.DoesNotContain("finished", screen);
        }

        [Fact]
        public void FailedDatabaseDownloadFinishes()
        {
            // The configuration is current, but database.json is not served.
            using var server = new StubServer(StubServer.Folder(Current, database: false));
            var screen = Phone.Start().Screen();
            Assert.Contains("toast: Error while downloading database!", screen);
            Assert.EndsWith("finished\n", screen);
        }

        [Fact]
        public void OnlyAChangedDatabaseVersionDownloadsAgain()
        {
            var data = Phone.NewFolder();
            var served = StubServer.Folder(Current);
            using var server = new StubServer(served);
            Phone.Start(data);
            File.WriteAllText(Path.Combine(served, "config.json"), "{\"app_version\": 1, \"db_version\": 2}");
            Phone.Start(data);
            // A higher db_version in the configuration makes the next start download and store the
            // database again.
            Assert.Equal(2, new StorageManager().DatabaseVersion);

            // Same version again: the database isn't asked for, so its absence doesn't matter.
            File.Delete(Path.Combine(served, "database.json"));
            Assert.Contains("[New build]", Phone.Start(data).Screen());
        }

        [Fact]
        public void ArmorSelectorActivityShowsItsLayout()
        {
            var host = new Host(typeof(ArmorSelectorActivity), Phone.NewFolder());
            // The screen is only the activity's name line: no view text, toast or finished line.
            Assert.Equal("ArmorSelectorActivity\n", host.Screen());
        }
    }
}
