/*
 * Holds one scheduled scene of a dimming script as plain integers: a time of day (Hour, Minute), a
 * fade, a dim level, an optional colour temperature (Cct) and an index. CompareTo orders scenes by
 * time of day, so a list of them can be sorted into schedule order. Equals compares their content.
 */
using System;

namespace FeatureDynadimmer
{
    public class DynadimScriptScene : IEquatable<DynadimScriptScene>, IComparable
    {
        public DynadimScriptScene(int fade, int dimLevel, int hour, int minute, int index)
        {
            SceneIndex = index;

            Fade = fade;
            DimLevel = dimLevel;

            Minute = minute;
            Hour = hour;
        }

        /// <summary>
        /// Leaves SceneIndex at 0, and Cct keeps its default of 0.
        /// </summary>
        public DynadimScriptScene(int fade, int dimLevel, int hour, int minute)
        {
            SceneIndex = 0;

            Fade = fade;
            DimLevel = dimLevel;

            Minute = minute;
            Hour = hour;
        }

        /// <summary>
        /// This is the only constructor that sets Cct; the other two leave it at 0.
        /// </summary>
        public DynadimScriptScene(int fade, int dimLevel, int hour, int minute, int cct, int index)
        {
            SceneIndex = index;

            Hour = hour;
            Minute = minute;
            Cct = cct;
            DimLevel = dimLevel;
            Fade = fade;
        }

        public int Cct { get; set; }
        /// <summary>
        /// The setter is private, so the index is fixed once the scene is built.
        /// </summary>
        public int SceneIndex { get; private set; }

        public int Fade { get; set; }
        public int DimLevel { get; set; }

        public int Hour { get; set; }
        public int Minute { get; set; }

        /// <summary>
        /// Compares fade, dim level, hour, minute and index but not Cct, so two scenes that differ
        /// only in colour temperature count as equal.
        /// </summary>
        public bool Equals(DynadimScriptScene other)
        {
            if (other == null)
                return false;

            bool result = Fade == other.Fade;

            result = result && (DimLevel == other.DimLevel);
            result = result && (Hour == other.Hour
                                && Minute == other.Minute);
            result = result && SceneIndex == other.SceneIndex;

            return result;
        }

        /// <summary>
        /// Orders by time of day alone, hour first and then minute. For example, comparing 6:30
        /// with 7:05 returns -1 at the hour check, and 7:05 against 7:05 returns 0 even if the
        /// levels differ. obj must be a DynadimScriptScene, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            var scene = (DynadimScriptScene) obj;

            if (scene.Hour > Hour)
                return -1;

            if (scene.Hour < Hour)
                return 1;

            //Hours are equal
            if (scene.Minute > Minute)
                return -1;

            if (scene.Minute < Minute)
                return 1;

            return 0;
        }
    }
}
