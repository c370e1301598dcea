using System;
using System.Collections.Generic;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// Provides information about a published parameter changed event.
    /// </summary>
    public class ParameterChangedEventArgs : EventArgs
    {
        #region PropertyName Enum

        /// <summary>
        /// All possible property names that can be reported
        /// </summary>
        public enum PropertyName
        {
            /// <summary>
            /// The value that changed.
            /// </summary>
            Value,

            /// <summary>
            /// The min value that changed.
            /// </summary>
            Min,

            /// <summary>
            /// The max value that changed.
            /// </summary>
            Max,

            /// <summary>
            /// The status that changed.
            /// </summary>
            Status,

            /// <summary>
            /// The status message that changed.
            /// </summary>
            StatusMessage,

            /// <summary>
            /// Parameters changed in parameter container
            /// </summary>
            Parameters,

            /// <summary>
            /// Any property changed
            /// </summary>
            Any,

            /// <summary>
            /// The limits and the value changed together.
            /// </summary>
            LimitsAndValue
        }

        #endregion

        #region Constructor

        /// <summary>
        /// canClip reports whether values may be clipped to the min or max.
        /// </summary>
        public ParameterChangedEventArgs(PropertyName propertyThatChanged, bool canClip)
        {
            PropertyThatChanged = propertyThatChanged;
            CanClip = canClip;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get property, that changed
        /// </summary>
        public PropertyName PropertyThatChanged { get; }

        /// <summary>
        /// Get property, if values can be clipped to min or max
        /// </summary>
        public bool CanClip { get; private set; }

        #endregion
    }

    /// <summary>
    /// Tree node of name, value and unit; a container is a node with an empty value and unit whose
    /// ItemValues hold one node per child.
    /// </summary>
    public class SerializedFeatureItemData
    {
        #region Constructors

        public SerializedFeatureItemData(string name, string value = "", string unit = "", List<SerializedFeatureItemData> itemValues=null)
        {
            ItemName = name;
            ItemValue = value;
            ItemUnit = unit;
            // A null itemValues gives an empty list, so ItemValues is never null and callers can
            // Add to it directly.
            ItemValues = itemValues ?? new List<SerializedFeatureItemData>();
        }

        #endregion

        #region Properties

        public List<SerializedFeatureItemData> ItemValues { get; private set; }

        public string ItemName { get; set; }

        /// <summary>
        /// Value and unit are fixed at construction; only ItemName can be changed later.
        /// </summary>
        public string ItemValue { get; private set; }

        public string ItemUnit { get; private set; }

        #endregion
    }
}
