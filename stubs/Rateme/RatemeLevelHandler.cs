// Stand-in for the WelbeVel Rateme package's level handler: counts played levels in PlayerPrefs, no
// rating dialog.
using System;
using UnityEngine;

namespace WelbeVel.Rateme
{
    public class RatemeLevelHandler
    {
        public static RatemeLevelHandler Instance = new RatemeLevelHandler();

        public static int PlayedLevelCount() { return PlayerPrefs.GetInt("RatemePlayedLevels", 0); }

        // Each level counts once, however often it is completed.
        public void CompleteLevel(string level, Action callback)
        {
            if (PlayerPrefs.GetInt("RatemeLevel" + level, 0) == 0)
            {
                PlayerPrefs.SetInt("RatemeLevel" + level, 1);
                PlayerPrefs.SetInt("RatemePlayedLevels", PlayedLevelCount() + 1);
            }
            callback();
        }
    }
}
