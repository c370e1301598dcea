/*
 * Describes UI controls as data. A format ties a feature view model to a list of items, and each
 * item gives the control type, label, value range, unit text and nested sub-items. The generic
 * item adds delegates that fetch the backing parameter and read, write and enable the value, so
 * the UI can bind a control without knowing the feature behind it. Its constructors chain from
 * fewer arguments to more, each setting only its extra members, and anything not passed keeps its
 * default.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;

namespace MultiOne
{
    /// <summary>
    /// Format of control content used in UI
    /// </summary>
    public class ControlContentFormat
    {
        internal ControlContentFormat(FeatureViewModel viewModel)
        {
            ViewModel = viewModel;

            // Starts empty, so callers can add items without a null check.
            Items = new List<ControlContentItem>();
        }

        public FeatureViewModel ViewModel { get; set; }
        public List<ControlContentItem> Items { get; set; }
    }

    /// <summary>
    /// Maps the static content of a control
    /// </summary>
    public class ControlContentItem
    {
        internal ControlContentItem(Type controlType, string labelContent)
        {
            ControlType = controlType;
            LabelContent = labelContent;

            // The default unit is an empty string; only the generic constructors that take a unit
            // delegate replace it.
            Unit = () => string.Empty;

            Items = new List<ControlContentItem>();
        }

        internal ControlContentItem(Type controlType, string labelContent, List<ControlContentItem> subItems) : this(controlType, labelContent)
        {
            // Replaces the empty list from the chained constructor with the caller's list
            // reference, so later changes to that list show up in this item.
            Items = subItems;
        }

        // Static data
        public Type ControlType { get; set; }
        public string LabelContent { get; set; }
        /// <summary>
        /// Both bounds stay 0 unless a constructor that takes them is used. The max-only
        /// constructor leaves MinValue at 0, so a maxValue of 254 gives the range 0..254.
        /// </summary>
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public Func<string> Unit { get; set; }
        public List<ControlContentItem> Items { get; set; }
    }

    /// <summary>
    /// Maps the dynamic content of a control
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ControlContentItem<T> : ControlContentItem where T : IComparable, IEquatable<T>
    {
        /// <summary>
        /// Read-only item: SetValue stays null, so a caller must check it before writing.
        /// </summary>
        internal ControlContentItem(Type controlType, string labelContent, Func<Parameter> parameter, Func<T> getValueAction) : base(controlType, labelContent)
        {
            GetParameter = parameter;
            GetValue = getValueAction;
        }

        internal ControlContentItem(Type controlType, string labelContent, Func<Parameter> parameter, Func<T> getValueAction, Action<T> setValueAction) : base(controlType, labelContent)
        {
            GetParameter = parameter;
            GetValue = getValueAction;
            SetValue = setValueAction;
        }

        internal ControlContentItem(Type controlType, string labelContent, int maxValue, Func<Parameter> parameter, Func<T> getValueAction, Action<T> setValueAction) : this(controlType, labelContent, parameter, getValueAction, setValueAction)
        {
            MaxValue = maxValue;
        }

        internal ControlContentItem(Type controlType, string labelContent, int minValue, int maxValue, Func<Parameter> parameter, Func<T> getValueAction, Action<T> setValueAction) : this(controlType, labelContent, maxValue, parameter, getValueAction, setValueAction)
        {
            MinValue = minValue;
        }

        internal ControlContentItem(Type controlType, string labelContent, int minValue, int maxValue, Func<Parameter> parameter, Func<T> getValueAction, Action<T> setValueAction, Func<bool> getEnabledStatusAction) : this(controlType, labelContent, minValue, maxValue, parameter, getValueAction, setValueAction)
        {
            GetEnabledStatus = getEnabledStatusAction;
        }

        internal ControlContentItem(Type controlType, string labelContent, int minValue, int maxValue, Func<Parameter> parameter, Func<T> getValueAction, Action<T> setValueAction, Func<string> unitDelegate) : this(controlType, labelContent, minValue, maxValue, parameter, getValueAction, setValueAction)
        {
            Unit = unitDelegate;
        }

        internal ControlContentItem(Type controlType, string labelContent, int minValue, int maxValue, Func<Parameter> parameter, Func<T> getValueAction, Action<T> setValueAction, Func<string> unitDelegate, Func<bool> getEnabledStatusAction) : this(controlType, labelContent, minValue, maxValue, parameter, getValueAction, setValueAction)
        {
            Unit = unitDelegate;
            GetEnabledStatus = getEnabledStatusAction;
        }

        // Dynamic data
        public Func<Parameter> GetParameter { get; set; }
        public Func<T> GetValue { get; set; }
        public Action<T> SetValue { get; set; }
        /// <summary>
        /// Constructors without an enabled-status delegate keep this initializer, so the control
        /// counts as always enabled.
        /// </summary>
        public Func<bool> GetEnabledStatus { get; set; } = () => true;
    }
}
