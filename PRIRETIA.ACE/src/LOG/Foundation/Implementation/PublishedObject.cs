using System;

namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    [Serializable]
    internal struct PublishedObject
    {
        public String n;
        public String s;
        public String t;
        public MarshalByRefObject o;

        #region override members

        public override String ToString()
        {
            return n;
        }

        public override int GetHashCode()
        {
            return n.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The cast throws for null or for any other type.
            PublishedObject other = (PublishedObject)obj;
            // Names match regardless of case, but GetHashCode uses the exact-case hash, so names
            // that differ only in case can get different hashes.
            return n.Equals(other.n, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion
    }
}
