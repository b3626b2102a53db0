/*
 * Checks that PublishedObject compares n without regard to letter case in a HashSet, so a name
 * with different casing is found and adding it returns false.
 */
using System.Collections.Generic;
using PRIRETIA.ACE.LOG.Foundation.Implementation;
using Xunit;

namespace PRIRETIA.ACE.Tests
{
    public class PublishedObjectTests
    {
        [Fact]
        public void NamesThatDifferOnlyInCaseAreOneObjectInAHashSet()
        {
            HashSet<PublishedObject> published = new HashSet<PublishedObject>();
            published.Add(new PublishedObject { n = "LogServer" });
            Assert.Contains(new PublishedObject { n = "LOGSERVER" }, published);
            Assert.False(published.Add(new PublishedObject { n = "logserver" }));
        }
    }
}
