namespace pridelin.Implementation
{
    using System;

    /// <summary>
    /// Frees memory the program no longer uses.
    /// </summary>
    public static class MemoryManagement
    {
        /// <summary>
        /// Collects garbage; never throws, so it may be called from any thread.
        /// </summary>
        public static void FlushMemory()
        {
            try
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch
            {
            }
        }
    }
}
