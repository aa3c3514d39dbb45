/*
 * Checks the decoration and armour choosers through the text-screen Host: each lists its items,
 * narrows them by typed text or by a skill picked from a skill list, and goes back to the build
 * screen with the pick in place.
 */
using System.Linq;
using Xunit;

namespace GearManagerforMHW.Tests
{
    public class ChooserTests
    {
        static string[] Jewels(string screen) => Phone.Lines(screen, line => line.EndsWith(" Jewel"));

        [Fact]
        public void DecorationChooserFiltersBySkillPicksAndRemoves()
        {
            using var server = new StubServer();
            var host = Phone.Start();
            host.Run("tap New build");
            Phone.PickArmor(host, 1, "Blaze Helm");
            var sizeOne = new[] { "Blaze Jewel", "Blessing Jewel", "Guardian Jewel", "Vitality Jewel" };
            // The first [Empty] on the screen is Blaze Helm's small slot, so its chooser lists
            // these four.
            Assert.Equal(sizeOne, Jewels(host.Run("tap [Empty]")));
            // The text filter keeps Vitality Jewel although its name does not contain health.
            Assert.Equal(new[] { "Vitality Jewel" }, Jewels(host.Run("type filter health")));

            host.Run("type filter");
            Assert.Contains("Earplugs, max lvl: 5", host.Run("tap filter by skill"));
            var screen = host.Run("tap Fire Attack, max lvl: 5");
            Assert.Contains("{filter: Fire Attack}", screen);
            Assert.Equal(new[] { "Blaze Jewel" }, Jewels(screen));

            screen = host.Run("tap Blaze Jewel");
            Assert.Equal(new[] { "Blaze Jewel" }, Jewels(screen));
            // The helm's Fire Attack 1 plus the jewel gives 2; the newline rules out a colour
            // suffix.
            Assert.Contains("Fire Attack 2\n", screen);

            host.Run("tap Blaze Jewel");
            screen = host.Run("tap Remove");
            Assert.Empty(Jewels(screen));
            Assert.DoesNotContain("Fire Attack 2", screen);
            // The chooser lists all four again, so the earlier skill filter was not kept.
            Assert.Equal(sizeOne, Jewels(host.Run("tap [Empty]")));
        }

        [Fact]
        public void ArmorChooserFiltersByTextAndSkillAndFillsTheSlot()
        {
            using var server = new StubServer();
            var host = Phone.Start();
            host.Run("tap New build");
            var helms = new[] { "Blaze Helm", "Iron Helm", "Leather Cap" };
            var screen = host.Run("tap slot_icon 1");
            Assert.Contains("Select an armor", screen);
            Assert.Equal(helms, Phone.Lines(screen, helms.Contains));
            Assert.Equal(new[] { "Iron Helm" }, Phone.Lines(host.Run("type filter guard"), helms.Contains));

            host.Run("type filter");
            screen = host.Run("tap filter by skill");
            Assert.Contains("Guard, max lvl: 5", screen);
            // Earplugs was offered in the decoration chooser's skill list but not here.
            Assert.DoesNotContain("Earplugs", screen);
            screen = host.Run("tap Attack Boost, max lvl: 4");
            Assert.Contains("{filter: Attack Boost}", screen);
            Assert.Equal(new[] { "Blaze Helm" }, Phone.Lines(screen, helms.Contains));

            screen = host.Run("tap Blaze Helm");
            // The whole block pins the helm's part of the build screen: name, skills, then each
            // decoration slot as size icon and [Empty] button, small before large.
            Assert.Contains("Blaze Helm\n      Attack Boost 2\n      Fire Attack 1\n      (image gem_small)\n      [Empty]\n      (image gem_large)\n      [Empty]\n", screen);
        }
    }
}
