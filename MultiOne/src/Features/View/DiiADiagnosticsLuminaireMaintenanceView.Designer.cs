namespace MultiOne.Features.View
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using Utility;
    using Logging;
    using NetworkLayout;
    using DatabaseHandler;
    using FileHandler;
    using ComponentCloud;
    using PluginInterface;
    using Cpp;
    using PrivilegesWrapper;
    using FeatureGenerics.ViewModel;
    using Nullable = System.Nullable;
    using FeatureDiagnostics.DiiA;
    using MultiOne.Features;

    partial class DiiADiagnosticsLuminaireMaintenanceView
    {
        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiiADiagnosticsLuminaireMaintenanceView));
            this.SuspendLayout();
            // 
            // DiiADiagnosticsLuminaireMaintenanceView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DiiADiagnosticsLuminaireMaintenanceView";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
