/*
 * Plain data structs that group the player's counters, character progress, per-level records,
 * screen details, settings and quest state. They hold no logic and check no ranges.
 */
namespace pkflightdll{
    public struct stats {
        public int fallCount, horizontalBarSuccessCount, doubleFlipCount, tripleFlipCount, starCount;
        public bool tutorialCompleted;
    }

    public struct characterInfo {
        public int currentSkin, level, expPoints, skillPoints, rotateSpeed, rotateSpeedMax, powerJump, powerJumpMax;
        /// <summary>
        /// Copying a characterInfo copies these array references, so both copies share the same
        /// arrays; in a default value both arrays are null.
        /// </summary>
        public bool[] trickUnlocked;
        public int[] skinPriceInCharacterLevel;
    }

    public struct level {
        public bool unlocked;
        public int bestScore, bestScoreEndless, priceInStars;
    }

    public struct deviceInfo {
        public int defaultScreenWidth, defaultScreenHeight;
        public string aspectRatio;
    }

    public struct settings {
        public bool batterySavingMode, audioMute;
        public string graphicQuality;
    }

    public struct quest {
        public int questType, questEnd;
        public bool complete;
    }
}
