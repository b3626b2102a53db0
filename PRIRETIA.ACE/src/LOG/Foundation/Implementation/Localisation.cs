/*
 * Localisation plugs concrete cache and key types into the Localisations base through its two
 * factory overrides. Keys are built from an array of string parts joined with commas and kept in a
 * static table, so the same joined text always yields the same LocalisationKey instance, whose
 * default text is the array's last element. LocalisationCache maps a key's text to an entry and
 * falls back to that default when no entry exists. The constructor records a service name from the
 * current application domain's friendly name and subscribes to its AssemblyLoad event.
 */
using System;
using System.Text;
using PRIRETIA.ACE.LOG.Foundation.Private;
using System.Collections.Specialized;
using System.Collections;
using System.Runtime.Remoting;
using System.Windows.Forms;


namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    #region Public Classes

    public sealed class Localisation : Localisations
    {
        #region Singleton Patern members

        private const string ServicesName = "Localisations";
        /// <summary>
        /// Set by the constructor to "Localisations." followed by the domain's friendly name, e.g.
        /// "Localisations.App.exe".
        /// </summary>
        internal string myService;

        #endregion

        #region IServices Members
        public Localisation(): base()
        {
            try
            {
                #region PreConditions
                if (myService != null)
                {
                    throw new Exception("Services already implemented");
                }
                #endregion

                myService = ServicesName + "." + AppDomain.CurrentDomain.FriendlyName;
                AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(CurrentDomain_AssemblyLoad);
            }
            catch (Exception ex)
            {
                // Any failure, including the precondition exception above, is passed to
                // LogMessages.ReportExceptionAndThrowException.
                LogMessages.ReportExceptionAndThrowException(ex);
            }
        }

        #endregion

        #region Localisations Members

        protected override sealed ILocalisationCache NewILocalisationCacheImpl()
        {
            return new LocalisationCache();
        }

        /// <summary>
        /// Shared by every Localisation instance; maps joined key text to its LocalisationKey, so
        /// repeated calls with the same parts return one object.
        /// </summary>
        private static readonly Hashtable myLocalisationKeys = new Hashtable();

        protected override sealed ILocalisationKey NewILocalisationKeyImpl(string[] keys)
        {
            #region PreConditions
            if (keys == null || keys.Length == 0)
            {
                LogMessages.ReportNullArgumentAndThrowException("keys");
            }
            #endregion
            // Turns true once a part has been appended, so commas go only between kept parts; null
            // and empty parts are skipped.
            bool first = false;
            StringBuilder sb = new StringBuilder();
            foreach (string key in keys)
            {
                if (sb != null && !string.IsNullOrEmpty(key))
                {
                    if (first)
                    {
                        sb.Append(",");
                    }
                    sb.Append(key);
                    first = true;
                }
            }
            // Every part was null or empty, leaving no text to key on.
            if (!first)
            {
                LogMessages.ReportErrorAndThrowException("Could not add new key");
            }
            string skey = sb.ToString();
            // On a hit the cached key keeps the default value from the call that first created it.
            LocalisationKey lk = myLocalisationKeys[skey] as LocalisationKey;
            if (lk == null)
            {
                // The default is the last array element even if it was skipped: {"Menu","File"}
                // gives "Menu,File" with default "File", {"Menu","File",""} gives the same text
                // with default "", and a null last element is rejected by the LocalisationKey
                // constructor.
                lk = new LocalisationKey(skey, keys[keys.Length - 1]);
                myLocalisationKeys[skey] = lk;
            }
            return lk;
        }

        #endregion

        private void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
        }

    }

    internal sealed class LocalisationCache : ILocalisationCache
    {
        /// <summary>
        /// StringDictionary compares keys case-insensitively, so "Menu,File" and "menu,file"
        /// address the same entry.
        /// </summary>
        private readonly StringDictionary localisations;

        internal LocalisationCache()
        {
            localisations = new StringDictionary();
        }

        #region ILocalisationCache Members


        public void AddLocalisation(ILocalisationKey key, string entry)
        {
            #region PreConditions
            if (key == null)
            {
                LogMessages.ReportNullArgumentAndThrowException("key");
            }
            if (entry == null)
            {
                LogMessages.ReportNullArgumentAndThrowException("entry");
            }
            #endregion
            // Stored under the key's text, so a later entry for a key with the same text replaces
            // this one.
            localisations[key.ToString()] = entry;
        }

        public string GetLocalisation(ILocalisationKey key)
        {
            #region PreConditions
            if (key == null)
            {
                LogMessages.ReportNullArgumentAndThrowException("key");
            }
            #endregion
            string value = localisations[key.ToString()];
            // AddLocalisation refuses null entries, so null here means no entry exists and the
            // key's default is returned.
            return value != null ? value : key.defaultValue;
        }


        public void ClearAllLocalisations()
        {
            localisations.Clear();
        }

        #endregion

    }

    internal sealed class LocalisationKey : ILocalisationKey
    {
        private readonly string _key;
        /// <summary>
        /// Computed once from the read-only text; it equals the plain string's hash, so the key and
        /// a string equal to its text hash alike.
        /// </summary>
        private readonly int _hashCode;
        private readonly string _defaultValue;

        internal LocalisationKey(string key, string defaultValue)
        {
            #region PreConditions
            if (key == null)
            {
                LogMessages.ReportNullArgumentAndThrowException("key");
            }
            if (defaultValue == null)
            {
                LogMessages.ReportNullArgumentAndThrowException("defaultValue");
            }
            #endregion
            _key = key;
            _hashCode = _key.GetHashCode();
            _defaultValue = defaultValue;
        }

        #region override members

        public sealed override int GetHashCode()
        {
            return _hashCode;
        }

        public sealed override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // A key with the same text, or a string equal to the key text, counts as equal.
            return _key.Equals(obj is LocalisationKey ? obj.ToString() : obj);
        }

        public sealed override String ToString()
        {
            return _key;
        }

        #endregion

        #region ILocalisationKey Members

        public String defaultValue
        {
            get
            {
                return _defaultValue;
            }
        }

        #endregion
    }

    #endregion Public Classes
}
