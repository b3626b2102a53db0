using System;

namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    public abstract class MBRO : MarshalByRefObject
    {
    }
}
