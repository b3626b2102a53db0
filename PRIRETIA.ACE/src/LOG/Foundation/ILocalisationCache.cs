/*
 * Contract for a store that adds, looks up and clears text entries by localisation key.
 */
namespace PRIRETIA.ACE.LOG.Foundation
{
    public interface ILocalisationCache
    {
        void AddLocalisation(ILocalisationKey key, string entry);

        string GetLocalisation(ILocalisationKey key);

        void ClearAllLocalisations();
    }
}
