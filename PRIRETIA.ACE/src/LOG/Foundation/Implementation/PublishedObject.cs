/*
 * PublishedObject is a serializable value holding three strings and a marshal-by-reference object,
 * whose identity rests only on n, compared and hashed case-insensitively under the invariant
 * culture so it can act as a hash key.
 */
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
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(n);
        }

        public override bool Equals(object obj)
        {
            // obj must be a PublishedObject; any other type or null makes this unboxing cast
            // throw.
            PublishedObject other = (PublishedObject)obj;
            // Names match regardless of case, as GetHashCode hashes them.
            return n.Equals(other.n, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion
    }
}
