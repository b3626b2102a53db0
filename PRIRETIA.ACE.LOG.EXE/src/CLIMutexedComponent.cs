/*
 * Groups an XComponent, a Mutex, a Process and two flags that start false, and displays itself as
 * the component's text.
 */
namespace PRIRETIA.ACE.LOG.EXE
{
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using PRIRETIA.ACE.CLI.Foundation;

    internal class CLIMutexedComponent
    {
        public XComponent c;
        public Mutex m;
        public Process p;
        public bool d = false;
        public bool l = false;
        /// <summary>
        /// Throws NullReferenceException if c has not been assigned, because it starts null.
        /// </summary>
        public override string ToString()
        {
            return this.c.ToString();
        }
    }
}
