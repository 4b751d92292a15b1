using System;

namespace DormeLor.Modules
{
    /// <summary>
    /// A new version of the program and where its installer is downloaded from.
    /// </summary>
    public class AppUpdateInfo
    {
        public Version Version { get; set; }

        public Uri InstallerUri { get; set; }
    }
}
