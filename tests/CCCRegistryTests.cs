/*
 * Tests the registry removal and defaults steps. Each test writes machine entries under Default
 * and KeysToBeRemoved and some user values, runs the steps directly or through Program.Main, and
 * then reads the user values back. xUnit builds a new instance for each test and calls Dispose
 * after it, so every test starts from empty data.
 */
using System;
using Microsoft.Win32;
using PRIRETIA.ACE.Common;
using PRIRETIA.ACE.LOG.EXE;
using Xunit;

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// Writes its own machine and user data, and removes it after each test. Mono keeps one
    /// in-memory key per path text, so each key is written here under the path text the code
    /// reads it by (the Default key's FingerPrint without a trailing backslash, its other values
    /// with one), and cleared under each of those texts.
    /// </summary>
    public class CCCRegistryTests : IDisposable
    {
        // A 64-bit process reads the machine keys where a 32-bit installer writes them.
        private static readonly string MachineRoot = 8 == IntPtr.Size ? @"Software\Wow6432Node\PRIRETIA\ACE" : @"Software\PRIRETIA\ACE";
        /// <summary>
        /// This text is also the data of each removal entry, and the removal step finds the user
        /// key to delete from by it.
        /// </summary>
        private const string UserRoot = @"Software\PRIRETIA\ACE";

        /// <summary>
        /// CreateSubKey opens the key, or creates it if it is missing, so tests can write to paths
        /// that do not exist yet.
        /// </summary>
        private static RegistryKey Machine(string name)
        {
            return Registry.LocalMachine.CreateSubKey(MachineRoot + @"\" + name);
        }

        private static RegistryKey User(string name)
        {
            return Registry.CurrentUser.CreateSubKey(UserRoot + @"\" + name);
        }

        public void Dispose()
        {
            Clear(Registry.LocalMachine.CreateSubKey(MachineRoot));
            Clear(Machine("Default"));
            Clear(Machine(@"Default\"));
            Clear(Registry.CurrentUser.CreateSubKey(UserRoot));
            // User("") is the root with a trailing backslash, the path text under which the tests
            // write top-level user values.
            Clear(User(""));
        }

        /// <summary>
        /// Deletes values at every depth, but leaves the keys themselves in place, empty.
        /// </summary>
        private static void Clear(RegistryKey key)
        {
            foreach (string name in key.GetValueNames())
            {
                key.DeleteValue(name);
            }
            foreach (string name in key.GetSubKeyNames())
            {
                Clear(key.CreateSubKey(name));
            }
        }

        [Fact]
        public void StartPutsBackTheDefaultOfARemovedValue()
        {
            Machine(@"Default\Settings").SetValue("Theme", "dark");
            Machine(@"KeysToBeRemoved\Settings").SetValue("1:Theme", UserRoot + @"\Settings");
            // On the first run the user has no Theme yet, so the removal deletes nothing and the
            // defaults step copies dark.
            Program.Main();
            User("Settings").SetValue("Theme", "light");
            // On the second run the removal listed as 1:Theme deletes the user's light, so the
            // defaults step copies dark again instead of keeping light.
            Program.Main();
            Assert.Equal("dark", User("Settings").GetValue("Theme"));
        }

        [Fact]
        public void DefaultsFillWhatTheUserLacksAndKeepTheRest()
        {
            Machine(@"Default\").SetValue("Language", "en");
            Machine(@"Default\").SetValue("Size", "10");
            Machine(@"Default\Settings").SetValue("Theme", "dark");
            User("").SetValue("Size", "12");
            // With no FingerPrint on either side, the user's Size of 12 stays, while the missing
            // Language and the nested Settings Theme are copied.
            CCCRegistry.CloneCCCDefaults();
            Assert.Equal("en", User("").GetValue("Language"));
            Assert.Equal("12", User("").GetValue("Size"));
            Assert.Equal("dark", User("Settings").GetValue("Theme"));
        }

        [Fact]
        public void DefaultsOverwriteWhenTheFingerPrintDiffers()
        {
            Machine("Default").SetValue("FingerPrint", "2");
            Machine(@"Default\").SetValue("Size", "10");
            User("").SetValue("FingerPrint", "1");
            User("").SetValue("Size", "12");
            // The fingerprints 2 and 1 differ, so the machine Size of 10 replaces the user's 12.
            CCCRegistry.CloneCCCDefaults();
            Assert.Equal("10", User("").GetValue("Size"));
        }

        [Fact]
        public void RemovalsDeleteEachListedValueAndSkipANameWithNoColon()
        {
            User("Settings").SetValue("Theme", "light");
            User("Dismissables").SetValue("Tip", "1");
            User("Dismissables").SetValue("Kept", "1");
            Machine(@"KeysToBeRemoved\Settings").SetValue("1:Theme", UserRoot + @"\Settings");
            Machine(@"KeysToBeRemoved\Dismissables").SetValue("2:Tip", UserRoot + @"\Dismissables");
            // Each name has the form prefix:valueName, and its data names the user key. Kept has
            // no colon, so it is skipped and the user's Kept value survives.
            Machine(@"KeysToBeRemoved\Dismissables").SetValue("Kept", UserRoot + @"\Dismissables");
            CCCRegistry.ProcessKeysToBeRemoved();
            Assert.Null(User("Settings").GetValue("Theme"));
            Assert.Null(User("Dismissables").GetValue("Tip"));
            Assert.Equal("1", User("Dismissables").GetValue("Kept"));
        }
    }
}
