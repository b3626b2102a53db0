/*
 * Abstract factory for localisation caches and keys: each public method only forwards to a
 * protected abstract counterpart that a subclass implements. Deriving from MarshalByRefObject lets
 * an instance be reached by reference across application domain boundaries.
 */
using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Localisation service: hands out localisation caches and keys.
    /// </summary>
    public abstract class Localisations : MarshalByRefObject
    {
        public ILocalisationCache NewILocalisationCache()
        {
            return NewILocalisationCacheImpl();
        }

        public ILocalisationKey NewILocalisationKey(string[] keys)
        {
            return NewILocalisationKeyImpl(keys);
        }

        protected abstract ILocalisationCache NewILocalisationCacheImpl();

        protected abstract ILocalisationKey NewILocalisationKeyImpl(string[] keys);
    }
}
