/*
 * Checks saved builds through the text-screen Host with the StubServer running: creating, naming
 * and saving builds, their order and row colours in the list, deleting one, and the recap of
 * skills and set bonus as armour is picked.
 */
using System.Linq;
using Android.Graphics;
using Android.Support.V7.Widget;
using Xunit;

namespace GearManagerforMHW.Tests
{
    public class BuildTests
    {
        [Fact]
        public void SavedBuildsAreSortedByTitleStripedAndDeletable()
        {
            using var server = new StubServer();
            var data = Phone.NewFolder();
            var host = Phone.Start(data);
            foreach (var title in new[] { "Zeta set", "", "Alpha set" })
            {
                host.Run("tap New build");
                host.Run("type build_name " + title);
                host.Run("tap Save");
            }
            // The empty title is listed as No title and comes first, and Lines keeps screen order,
            // so this also checks the sort by title.
            var titles = new[] { "No title", "Alpha set", "Zeta set" };
            Assert.Equal(titles, Phone.Lines(host.Screen(), titles.Contains));
            var rows = host.Activity.FindViewById<RecyclerView>(Resource.Id.recycler).Children;
            Assert.Equal(new Color?[] { Color.Transparent, Color.LightGray, Color.Transparent }, rows.Select(row => row.Background));

            // Taps the second delete button, the Alpha set row; a fresh Host on the same folder
            // then shows that the deletion was stored.
            host.Run("tap delete_button 2");
            Assert.Equal(new[] { "No title", "Zeta set" }, Phone.Lines(Phone.Start(data).Screen(), titles.Contains));
        }

        [Fact]
        public void PicksReachTheRecapAndSetBonusAndAreSaved()
        {
            using var server = new StubServer();
            var host = Phone.Start();
            host.Run("tap New build");
            Assert.Equal(6, Phone.Lines(host.Screen(), line => line == "[Empty]").Length);
            Phone.PickArmor(host, 1, "Blaze Helm");
            Phone.PickArmor(host, 3, "Blaze Vambraces");
            var screen = Phone.PickArmor(host, 6, "Attack Charm");
            Assert.Contains("Attack Boost 5 (max lvl 4) (colour 255,0,0)", screen);
            Assert.Contains("Blaze Will: 2/3 pieces.", screen);
            Assert.DoesNotContain("Master's Touch 1", screen);

            screen = Phone.PickArmor(host, 2, "Blaze Mail");
            // The trailing newline shows this line has no colour suffix, unlike Attack Boost
            // above, which is over its maximum and shown red.
            Assert.Contains("Fire Attack 3\n", screen);
            Assert.Contains("Blaze Will: 3/3 pieces.", screen);
            Assert.Contains("Master's Touch 1", screen);

            host.Run("type build_name Fire set");
            var edited = host.Screen();
            host.Run("tap Save");
            // Opening the saved build from the list must give the same screen as before saving,
            // name and picks included.
            Assert.Equal(edited, host.Run("tap Fire set"));
        }
    }
}
