/*
 * Serializable holder for a test-mode flag plus ID and key strings, both empty by default.
 */
using System;

namespace AppStoresSupport
{
    [Serializable]
    public class AppStoreSetting
    {
        public bool IsTestMode;
        public string AppID = String.Empty;
        public string AppKey = String.Empty;
    }
}
