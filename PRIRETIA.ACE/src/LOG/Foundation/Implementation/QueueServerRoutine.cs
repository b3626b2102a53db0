/*
 * Delegate type for a routine that receives all its arguments as one object array.
 */
namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    internal delegate void QueueServerRoutine(object[] arguments);
}
