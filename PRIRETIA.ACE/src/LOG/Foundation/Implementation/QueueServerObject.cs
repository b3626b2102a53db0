/*
 * Pairs a queue routine with the argument array it is called with.
 */
using System;

namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    [Serializable]
    internal struct QueueServerObject
    {
        internal QueueServerRoutine Routine;
        internal object[] Arguments;
    };
}
