// Stand-in for the AppLimit.NetSparkle update service (not rebuilt here): it keeps what the
// program sets and reports that no update check is made against the appcast address.
using System;
using System.Drawing;

namespace AppLimit.NetSparkle
{
    public class Sparkle
    {
        public Icon ApplicationWindowIcon { get; set; }
        public Image ApplicationIcon { get; set; }
        public bool HideReleaseNotes { get; set; }

        readonly string appcastUrl;

        public Sparkle(string appcastUrl)
        {
            this.appcastUrl = appcastUrl;
        }

        public void StartLoop(bool doInitialCheck)
        {
            if (doInitialCheck)
                Console.WriteLine("Update check: stand-in, nothing fetched from " + appcastUrl);
        }
    }
}
