/*
 * Copies machine-wide defaults into the current user's registry hive and deletes user values that
 * the machine side lists for removal. CloneCCCDefaults first asks CheckForceCopy whether the
 * machine and user fingerprints differ. It then copies the machine Default subtree into the user
 * root, recursing through every subkey. ProcessKeysToBeRemoved walks two machine lists, each entry
 * naming a user key and a value to delete there. In a 64-bit process each machine path is switched
 * to the Wow6432Node view, and each method ends quietly on the exception kinds it catches.
 */
using System;
using System.Globalization;
using Microsoft.Win32;
namespace PRIRETIA.ACE.Common
{
	/// <summary>
	/// Copy Registry static class.
	/// </summary>
    internal static class CCCRegistry
    {
        #region Internals
        internal static void CloneCCCDefaults()
        {
			// The user destination is the root, not a Default subkey, so Default's values and
			// subkeys land directly under the user's root key.
			CloneOneRegistryKey(CCCRootRegistry + Default_KeyName + BackSlash_Name, CCCRootRegistry, CheckForceCopy());
		}

        internal static void ProcessKeysToBeRemoved()
        {
			ProcessOneTypeKeyToBeRemoved(CCCRootRegistry + KeysToBeRemoved_Name + BackSlash_Name + Settings_Name);
			ProcessOneTypeKeyToBeRemoved(CCCRootRegistry + KeysToBeRemoved_Name + BackSlash_Name + Dismissables_Name);
		}

        internal static void ProcessOneTypeKeyToBeRemoved(string SourceRemoveRoot)
        {
			try
			{
				// A pointer size of 8 means a 64-bit process; the lowercased path is moved to the
				// 32-bit view, e.g. "software\priretia\ace\default\" becomes
				// "software\wow6432node\priretia\ace\default\", and the Contains check stops the
				// insertion from repeating.
				if (8 == IntPtr.Size)
				{
					SourceRemoveRoot = SourceRemoveRoot.ToLower(CultureInfo.InvariantCulture);
					if (!(SourceRemoveRoot.Contains(Software_Wow6432Node_Name)))
					{
						SourceRemoveRoot = SourceRemoveRoot.Replace(Software_Name.ToLower(CultureInfo.InvariantCulture), Software_Wow6432Node_Name.ToLower(CultureInfo.InvariantCulture));
					}
				}
				RegistryKey RegistryKeyToModify = Registry.LocalMachine.OpenSubKey(SourceRemoveRoot);
				if (null != RegistryKeyToModify)
				{
					foreach (string KeyName in RegistryKeyToModify.GetValueNames())
					{
						if (RegistryValueKind.String == RegistryKeyToModify.GetValueKind(KeyName))
						{
							// Only names with exactly one colon are used, and the part after it is
							// the value deleted, e.g. "a:Theme" deletes "Theme"; other names are
							// skipped.
							string[] KeyParts = KeyName.Split(Colon_Name);
							if (2 == KeyParts.Length)
							{
								// The sentinel object is returned when the value is absent, so a
								// reference comparison tells a missing value from a present one.
								Object NullValue = NullValue_ValueName;
								Object ValueFound = RegistryKeyToModify.GetValue(KeyName, NullValue);
								if (ValueFound != NullValue)
								{
									// The entry's data names the key under the current user's hive
									// that holds the value to delete; that hive is not redirected,
									// so the path is used as given.
									RegistryKey Entry = Registry.CurrentUser.OpenSubKey((string)ValueFound, true);
									if (Entry != null)
									{
										// Passing false means a value that is already gone raises
										// no exception.
										Entry.DeleteValue(KeyParts[1], false);
										Entry.Close();
									}
								}
							}
						}
					}
					RegistryKeyToModify.Close();
				}
			}
			catch (ArgumentNullException)
			{
			}
			catch (System.Security.SecurityException)
			{
			}
			catch (ArgumentException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			catch (System.IO.IOException)
			{
			}
        }

        internal static void CloneOneRegistryKey(string source, string destination, bool forceCopy)
        {
			try
			{
				if (8 == IntPtr.Size)
				{
					source = source.ToLower(CultureInfo.InvariantCulture);
					if (!(source.Contains(Software_Wow6432Node_Name)))
					{
						source = source.Replace(Software_Name.ToLower(CultureInfo.InvariantCulture), Software_Wow6432Node_Name.ToLower(CultureInfo.InvariantCulture));
					}
				}
				RegistryKey SourceRegistryKey = Registry.LocalMachine.OpenSubKey(source);
				if (null != SourceRegistryKey)
				{
					// CreateSubKey opens the user key for writing, creating it and any missing
					// parents first.
					RegistryKey DestinationRegistryKey = Registry.CurrentUser.CreateSubKey(destination);
					string[] ValueNames = SourceRegistryKey.GetValueNames();
					string[] SubKeyNames = SourceRegistryKey.GetSubKeyNames();

					for (int NameIx = 0; NameIx < ValueNames.Length; ++NameIx)
					{
						string ValueName = ValueNames[NameIx];
						// The unnamed default value, reported as an empty name, is not copied.
						if ((null != ValueName) && (!ValueName.Equals(string.Empty)))
						{
							Object NullValue = NullValue_ValueName;
							Object ValueFound = DestinationRegistryKey.GetValue(ValueName, NullValue);
							// Values the user already has are kept unless forceCopy is set, so
							// user changes survive until the fingerprints differ.
							if (ValueFound == NullValue || forceCopy)
							{
								// Read unexpanded and written with its kind, so an expandable string stays one.
								DestinationRegistryKey.SetValue(ValueName, SourceRegistryKey.GetValue(ValueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames), SourceRegistryKey.GetValueKind(ValueName));
							}
						}
					}
					DestinationRegistryKey.Close();
					SourceRegistryKey.Close();

					// Both keys are closed before recursing, and each subkey is cloned with the
					// same forceCopy; the already rewritten source path passes the Contains check
					// again, so it is not rewritten twice.
					string SubKeyPath = source;
					string SubDestinationKeyPath = destination;
					if (!(SubKeyPath.EndsWith(BackSlash_Name)))
					{
						SubKeyPath = SubKeyPath + BackSlash_Name;
					}
					if (!(SubDestinationKeyPath.EndsWith(BackSlash_Name)))
					{
						SubDestinationKeyPath = SubDestinationKeyPath + BackSlash_Name;
					}
					for (int NameIx = 0; NameIx < SubKeyNames.Length; ++NameIx)
					{
						string SubKeyName = SubKeyNames[NameIx];
						if ((null != SubKeyName) && (!SubKeyName.Equals(string.Empty)))
						{
							CloneOneRegistryKey(SubKeyPath + SubKeyName, SubDestinationKeyPath + SubKeyName, forceCopy);
						}
					}
				}
			}
			catch (ArgumentNullException)
			{
			}
			catch (System.Security.SecurityException)
			{
			}
			catch (ArgumentException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			catch (System.IO.IOException)
			{
			}
		}
        #endregion

        #region Privates
        /// <summary>
        /// Returns true only when the machine Default key holds a string FingerPrint and the user
        /// root's FingerPrint is missing or differs ignoring case. A missing Default key, a missing
        /// machine fingerprint, or a caught exception yields false. Because the clone copies
        /// Default's values into that same user root, a forced copy also brings the FingerPrint
        /// across, so the next run is not forced again.
        /// </summary>
        private static bool CheckForceCopy()
        {
			bool ForceCopy = false;
			try
			{
				string source = CCCRootRegistry + Default_KeyName;
				if (8 == IntPtr.Size)
				{
					source = source.ToLower(CultureInfo.InvariantCulture);
					if (!(source.Contains(Software_Wow6432Node_Name)))
					{
						source = source.Replace(Software_Name.ToLower(CultureInfo.InvariantCulture), Software_Wow6432Node_Name.ToLower(CultureInfo.InvariantCulture));
					}
				}
				RegistryKey SourceRegistryKey = Registry.LocalMachine.OpenSubKey(source);
				if (SourceRegistryKey != null)
				{
					// CreateSubKey creates the user root if it is absent, so a first run reads a
					// null fingerprint and forces the copy.
					RegistryKey DestinationRegistryKey = Registry.CurrentUser.CreateSubKey(CCCRootRegistry);
					string DefaultFingerPrint = SourceRegistryKey.GetValue(FingerPrint_Name) as string;
					if (DefaultFingerPrint != null)
					{
						string UserFingerPrint = DestinationRegistryKey.GetValue(FingerPrint_Name) as string;
						if ((UserFingerPrint == null) || (!DefaultFingerPrint.Equals(UserFingerPrint, StringComparison.InvariantCultureIgnoreCase)))
						{
							ForceCopy = true;
						}
					}
					DestinationRegistryKey.Close();
					SourceRegistryKey.Close();
				}
			}
			catch (ArgumentNullException)
			{
			}
			catch (System.Security.SecurityException)
			{
			}
			catch (ArgumentException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			catch (System.IO.IOException)
			{
			}
			return (ForceCopy);
		}

        #endregion

        #region Registry keys
        /// <summary>
        /// Relative to a hive root, ending in a backslash so key names can be appended directly.
        /// </summary>
        internal static readonly string CCCRootRegistry = @"Software\PRIRETIA\ACE\";
        internal static readonly string Default_KeyName = "Default";
        internal static readonly string BackSlash_Name = @"\";
        internal static readonly string KeysToBeRemoved_Name = "KeysToBeRemoved";
        internal static readonly string Settings_Name = "Settings";
        internal static readonly string Dismissables_Name = "Dismissables";
        internal static readonly char Colon_Name = ':';
        /// <summary>
        /// Only its object identity matters, as a missing-value sentinel.
        /// </summary>
        private static readonly string NullValue_ValueName = "NullValue";
        private static readonly string Software_Name = "software";
        private static readonly string Software_Wow6432Node_Name = @"software\wow6432node";
        private static readonly string FingerPrint_Name = "FingerPrint";
        #endregion
    }
}
