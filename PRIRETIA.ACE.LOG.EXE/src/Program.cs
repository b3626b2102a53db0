namespace PRIRETIA.ACE.LOG.EXE
{
    using PRIRETIA.ACE.Common;

    internal static class Program
    {
        /// <summary>
        /// Removes the listed user values first, so that the defaults step puts back the
        /// machine default of each one removed.
        /// </summary>
        internal static void Main()
        {
            CCCRegistry.ProcessKeysToBeRemoved();
            CCCRegistry.CloneCCCDefaults();
        }
    }
}
