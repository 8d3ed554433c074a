// Stand-in for the YoMob ad service: shows no ad, and reports each one watched at once.
using System;

namespace YoMob
{
    public static class AdService
    {
        /// <summary>Plays the ad and tells the caller whether it was watched to the end.</summary>
        public static void Show(int adId, Action<bool> finished) => finished(true);
    }
}
