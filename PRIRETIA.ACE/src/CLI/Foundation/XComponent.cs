/*
 * Empty public class with no members, state or behaviour of its own.
 */
namespace PRIRETIA.ACE.CLI.Foundation
{
    public class XComponent
    {
    }
}
