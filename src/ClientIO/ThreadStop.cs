using System;
using System.Threading;

namespace ClientIO
{
    /// <summary>
    /// Stops a list's fill thread after Interrupt. Mono's runtime fails an assertion and ends the
    /// process when it aborts a thread that waits in Control.Invoke, as the fill threads do; there
    /// the interrupt alone ends the thread at its next wait.
    /// </summary>
    public static class ThreadStop
    {
        private static readonly bool mono = Type.GetType("Mono.Runtime") != null;

        public static void Abort(Thread t)
        {
            if (!mono) t.Abort();
        }

        /// <summary>
        /// Waits for a stopped fill thread to end while the messages run, then runs them once more:
        /// the rows that it sent through Invoke before it ended come in before a reload clears the grid.
        /// </summary>
        public static void Wait(Thread t)
        {
            while (!t.Join(10)) System.Windows.Forms.Application.DoEvents();
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
