// Stand-in for the host's MultiMediaServices.dll: only what schedtv7 calls.
using System;

namespace TVServices.MultiMedia
{
    public class ServiceFactory
    {
        private static ServiceFactory instance;

        public static ServiceFactory GetInstance(IntPtr window)
        {
            if (instance == null)
                instance = new ServiceFactory();
            return instance;
        }

        /// <summary>
        /// Would tell the host's recorder to reload its schedule; no recorder runs here.
        /// </summary>
        public void ReloadSchedule()
        {
        }
    }
}
