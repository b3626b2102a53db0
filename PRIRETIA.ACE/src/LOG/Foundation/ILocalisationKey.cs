/*
 * Contract for a localisation key, which exposes the text to fall back on.
 */
using System;

namespace PRIRETIA.ACE.LOG.Foundation
{
    public interface ILocalisationKey
    {
        String defaultValue { get; }
    }
}
