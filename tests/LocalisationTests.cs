/*
 * Tests the Localisation implementation through the public methods of its abstract base. It covers
 * building keys from string parts and caches that map keys to entries, with the key's default as
 * the fallback.
 */
using System;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.LOG.Foundation.Implementation;
using Xunit;

namespace PRIRETIA.ACE.Tests
{
    public class LocalisationTests
    {
        /// <summary>
        /// xUnit builds the class afresh for each test, so every test gets its own Localisation.
        /// </summary>
        private readonly Localisations localisation = new Localisation();

        [Fact]
        public void KeyJoinsItsPartsAndDefaultsToTheLast()
        {
            ILocalisationKey key = localisation.NewILocalisationKey(new[] { "Main", "Title", "Back end" });
            // ToString joins the parts with commas, and the last part is the default value.
            Assert.Equal("Main,Title,Back end", key.ToString());
            Assert.Equal("Back end", key.defaultValue);
        }

        [Fact]
        public void EmptyPartsAreLeftOutAndTheSameTextGivesTheSameKey()
        {
            ILocalisationKey key = localisation.NewILocalisationKey(new[] { "Menu", "", null, "File" });
            // The empty part and the null part are dropped before joining.
            Assert.Equal("Menu,File", key.ToString());
            // The same joined text gives the very same key object, not just an equal one.
            Assert.Same(key, localisation.NewILocalisationKey(new[] { "Menu", "File" }));
        }

        [Fact]
        public void KeysWithNothingToJoinThrow()
        {
            // Parts that are all empty or null throw a plain Exception, while a null or
            // zero-length array throws ArgumentNullException.
            Assert.Throws<Exception>(() => localisation.NewILocalisationKey(new[] { "", null }));
            Assert.Throws<ArgumentNullException>(() => localisation.NewILocalisationKey(null));
            Assert.Throws<ArgumentNullException>(() => localisation.NewILocalisationKey(new string[0]));
        }

        [Fact]
        public void CacheGivesTheEntryAddedAndElseTheDefault()
        {
            ILocalisationCache cache = localisation.NewILocalisationCache();
            ILocalisationKey key = localisation.NewILocalisationKey(new[] { "Main", "Greeting", "Hello" });
            // With nothing added, the lookup falls back to the key's default, which is the last
            // part.
            Assert.Equal("Hello", cache.GetLocalisation(key));
            cache.AddLocalisation(key, "Bonjour");
            Assert.Equal("Bonjour", cache.GetLocalisation(key));
            cache.ClearAllLocalisations();
            Assert.Equal("Hello", cache.GetLocalisation(key));
        }

        [Fact]
        public void CacheRejectsANullKeyOrEntry()
        {
            ILocalisationCache cache = localisation.NewILocalisationCache();
            ILocalisationKey key = localisation.NewILocalisationKey(new[] { "Main", "Greeting", "Hello" });
            Assert.Throws<ArgumentNullException>(() => cache.AddLocalisation(null, "Bonjour"));
            Assert.Throws<ArgumentNullException>(() => cache.AddLocalisation(key, null));
            Assert.Throws<ArgumentNullException>(() => cache.GetLocalisation(null));
        }
    }
}
