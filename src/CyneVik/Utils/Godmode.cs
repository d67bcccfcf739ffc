using UnityEngine;

namespace CyneVik.Utils
{
    /// <summary>
    /// God mode (free coins, every level open) is on in development builds.
    /// </summary>
    public static class Godmode
    {
        public static bool AmIGod()
        {
            return Debug.isDebugBuild;
        }
    }
}
