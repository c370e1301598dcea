/*
 * Holds two plain mutable records of ActiLume mode settings: one for general light values such as
 * brightness, warmth, timing and an enabled flag, and one for per-group levels and flags. Each
 * property only reads or writes its private backing field, so nothing is validated, converted or
 * shared between the two types, and any range limits must be enforced by callers.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics;
using NetworkLayout;

using Utility;

namespace FeatureActiLume.Scripts
{
    /// <summary>
    /// The class is public but every property is internal, so code outside this assembly can create
    /// instances yet cannot read or set any value.
    /// </summary>
    public class ActiLumeModeGeneralData
    {
        /// <summary>
        /// Backing fields start at 0 or false, so a new instance reads as all zero until set.
        /// </summary>
        int mBrightness;
        int mWarmth;
        int mIntensity;
        int mSaturation;
        bool mEnabled;
        int mDuration;
        int mDelay;
        int mSpeed;
        internal int Brightness
        {
            get { return mBrightness; }
            set { mBrightness = value; }
        }

        internal int Warmth
        {
            get { return mWarmth; }
            set { mWarmth = value; }
        }

        internal int Intensity
        {
            get { return mIntensity; }
            set { mIntensity = value; }
        }

        internal int Saturation
        {
            get { return mSaturation; }
            set { mSaturation = value; }
        }

        internal bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        internal int Duration
        {
            get { return mDuration; }
            set { mDuration = value; }
        }

        internal int Delay
        {
            get { return mDelay; }
            set { mDelay = value; }
        }

        internal int Speed
        {
            get { return mSpeed; }
            set { mSpeed = value; }
        }
    }

    /// <summary>
    /// Follows the same pattern as the general data, with one instance per group.
    /// </summary>
    public class ActiLumeModeGroupData
    {
        int mGroupLevel;
        bool mGroupEnabled;
        bool mGroupDaylight;
        bool mGroupOverride;
        /// <summary>
        /// Accepts any int; the 0 to 100 check in WriteScenes applies only to ActiLumeSceneData,
        /// not to this value.
        /// </summary>
        int mGroupDimLevel;
        bool mGroupActive;
        internal int GroupLevel
        {
            get { return mGroupLevel; }
            set { mGroupLevel = value; }
        }

        internal bool GroupEnabled
        {
            get { return mGroupEnabled; }
            set { mGroupEnabled = value; }
        }

        internal bool GroupDaylight
        {
            get { return mGroupDaylight; }
            set { mGroupDaylight = value; }
        }

        internal bool GroupOverride
        {
            get { return mGroupOverride; }
            set { mGroupOverride = value; }
        }

        internal int GroupDimLevel
        {
            get { return mGroupDimLevel; }
            set { mGroupDimLevel = value; }
        }

        internal bool GroupActive
        {
            get { return mGroupActive; }
            set { mGroupActive = value; }
        }
    }

}
