/*
 * Declares a settable contract for CCT settings: a mode, a step size, physical minimum and
 * maximum, a list total and value slots. Every member is nullable, so an implementation can leave
 * any of them unset.
 */
using System;

namespace DeviceLayerInterface.FeatureProperties {
    public interface IPropertiesCct {
        CctMode? CctMode { get; set; }
        Nullable<int> CctStepSize { get; set; }
        Nullable<int> CctPhysicalMin { get; set; }
        Nullable<int> CctPhysicalMax { get; set; }
        Nullable<int> CctTotalList { get; set; }
        /// <summary>
        /// The value slots are ten separate properties rather than a collection, so their count is
        /// fixed at ten.
        /// </summary>
        Nullable<int> CctValue1 { get; set; }
        Nullable<int> CctValue2 { get; set; }
        Nullable<int> CctValue3 { get; set; }
        Nullable<int> CctValue4 { get; set; }
        Nullable<int> CctValue5 { get; set; }
        Nullable<int> CctValue6 { get; set; }
        Nullable<int> CctValue7 { get; set; }
        Nullable<int> CctValue8 { get; set; }
        Nullable<int> CctValue9 { get; set; }
        Nullable<int> CctValue10 { get; set; }
    }
}
