/*
 * Declares five change events on this control for other code to subscribe to, and only the first
 * two carry PropertyEventArgs data.
 */
using FeatureGenerics;
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        public event EventHandler<PropertyEventArgs> ChangedScenes;
        public event EventHandler<PropertyEventArgs> ChangedGearGroups;
        /// <summary>
        /// These three level-2 events use the plain EventHandler signature, with no typed event
        /// data.
        /// </summary>
        public event EventHandler ChangedPowerOnLevel2;
        public event EventHandler ChangedSystemFailureLevel2;
        public event EventHandler ChangedMinLevel2;
    }
}
