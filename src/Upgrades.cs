/*
 * Works out the next release number as one above GlobalVariables.VersionID, so 4 gives "5", and
 * builds an upgrade file location from it.
 */
using System;

namespace PasswordVault
{
    class Upgrades
    {
        public void CheckForUpgrades()
        {
            Int32 VersionID = GlobalVariables.VersionID + 1;
            string NextVersionRelease = VersionID.ToString();
            string VersionFile = @"www.updates-host.example/Downloads/Upgrade" + NextVersionRelease;

        }
    }
}
