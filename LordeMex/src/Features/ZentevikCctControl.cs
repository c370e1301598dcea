/*
 * A WinForms user control that shows a selection combo box, a bold "CCT" caption and a message
 * label in a two-row table, forwarding its values, selected index, border status and
 * status-decorator message to those inner widgets. Each property of the control throws
 * ObjectDisposedException once disposed; getters read directly, while setters run their writes
 * through Threading.ExecuteAction with this control as target. Setting CctMode or
 * ConfiguringAllowed stores the field and then reruns OnCctModeChanged, which either shows the
 * combo or hides it and displays a localized message read lazily from embedded resources by
 * ZentevikCctControlStrings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Represents a CCT Control.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikCctControl : UserControl
    {
        /// <summary>
        /// Backs ValueStatusMessage and is disposed along with the control.
        /// </summary>
        private readonly ZentevikStatusDecorator _valueStatusDecorator;
        /// <summary>
        /// Read by OnCctModeChanged; the setter stores it before queuing that refresh so the switch
        /// sees the new mode.
        /// </summary>
        private CctMode _cctMode;
        /// <summary>
        /// Only decides whether the combo is enabled in Fix mode; Flex mode disables the combo
        /// whatever this holds.
        /// </summary>
        private bool _configuringAllowed;
        private ZentevikLabel zentevikLabel1;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikComboBoxSelection cboCctControl;
        private ZentevikLabel zentevikLabel2;

        /// <summary>
        /// Occurs when the selected value of the combobox changes.
        /// </summary>
        public event EventHandler SelectionChanged;
        
        /// <summary>
        /// Gets or sets the list of values to choose from.
        /// </summary>
        public List<string> Values { get { ThrowIfDisposed(); return cboCctControl.Values; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => cboCctControl.Values = value, this); } }

        /// <summary>
        /// Gets or sets the selected index in the status combobox.
        /// </summary>
        public int SelectedIndex { get { ThrowIfDisposed(); return cboCctControl.SelectedIndex; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => cboCctControl.SelectedIndex = value, this); } }
        
        /// <summary>
        /// Gets or sets the BorderStatus of the combobox.
        /// </summary>
        public BorderStatus SelectedIndexStatus { get { ThrowIfDisposed(); return cboCctControl.WidgetStatus; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => cboCctControl.WidgetStatus = value, this); } }

        /// <summary>
        /// Gets or sets a value to be displayed by the status tooltip
        /// </summary>
        public string ValueStatusMessage { get { ThrowIfDisposed(); return _valueStatusDecorator.StatusMessage; } set { ThrowIfDisposed(); Threading.ExecuteAction(() => _valueStatusDecorator.StatusMessage = value, this); } }

        /// <summary>
        /// Gets or sets the mode of the CCT control
        /// </summary>
        [Description("CCT Mode")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public CctMode CctMode { get { ThrowIfDisposed(); return _cctMode; } set { ThrowIfDisposed(); _cctMode = value; Threading.ExecuteAction(OnCctModeChanged, this); } }

        /// <summary>
        /// Gets or sets wether this UserControl should allow selecting new values
        /// </summary>
        [Description("Configuring allowed")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ConfiguringAllowed { get { ThrowIfDisposed(); return _configuringAllowed; } set { ThrowIfDisposed(); _configuringAllowed = value; Threading.ExecuteAction(OnCctModeChanged, this); } }

        /// <summary>
        /// Disposes the status decorator before the base disposal tears down the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _valueStatusDecorator.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Guards every property accessor of this control.
        /// </summary>
        private void ThrowIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Re-raises the inner combo's SelectionChanged with this control as sender, so subscribers
        /// see the CCT control rather than the inner widget; does nothing when no handler is
        /// attached.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        private void OnCctModeChanged()
        {
            // Mode values other than Fix and Flex leave the widgets as they are.
            switch (_cctMode)
            {
                case CctMode.Fix:
                    // With ConfiguringAllowed false the combo stays visible but read-only.
                    cboCctControl.Enabled = _configuringAllowed;
                    cboCctControl.Visible = true;
                    // Fix mode clears any Flex message left in the label.
                    zentevikLabel1.Text = string.Empty;
                    break;
                case CctMode.Flex:
                    cboCctControl.Enabled = false;
                    cboCctControl.Visible = false;
                    var row = tableLayoutPanel1.GetRow(cboCctControl);
                    // Both row styles are created as percent rows, so 35 here is a weight against
                    // the message row's 50 rather than a height in pixels.
                    tableLayoutPanel1.RowStyles[row].Height = 35;
                    zentevikLabel1.Text = ZentevikCctControlStrings.CctInFlexModeNotSupported;
                    break;
            }
        }

        /// <summary>
        /// Places the combo in cell (0,0), the caption in cell (1,0) and the message label across
        /// both columns of row 1, loads the combo's initial values from this control's resources,
        /// and wires the combo's SelectionChanged to OnSelectionChanged.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ZentevikCctControl));
            zentevikLabel2 = new ZentevikLabel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            zentevikLabel1 = new ZentevikLabel();
            cboCctControl = new ZentevikComboBoxSelection();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // zentevikLabel2
            // 
            zentevikLabel2.AutoSize = true;
            zentevikLabel2.BackColor = System.Drawing.Color.FromArgb(33,33,33);
            zentevikLabel2.Bold = true;
            zentevikLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            zentevikLabel2.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            zentevikLabel2.Location = new System.Drawing.Point(333, 18);
            zentevikLabel2.Margin = new System.Windows.Forms.Padding(0, 18, 10, 0);
            zentevikLabel2.Name = "zentevikLabel2";
            zentevikLabel2.Size = new System.Drawing.Size(66, 82);
            zentevikLabel2.TabIndex = 2;
            zentevikLabel2.Text = "CCT";
            zentevikLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = Color.White;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(zentevikLabel1, 0, 1);
            tableLayoutPanel1.Controls.Add(cboCctControl, 0, 0);
            tableLayoutPanel1.Controls.Add(zentevikLabel2, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Left;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Size = new Size(332, 35);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // zentevikLabel1
            // 
            zentevikLabel1.AutoSize = true;
            zentevikLabel1.BackColor = System.Drawing.Color.FromArgb(33,33,33);
            tableLayoutPanel1.SetColumnSpan(zentevikLabel1, 2);
            zentevikLabel1.Font = new System.Drawing.Font("Arial", 9F);
            zentevikLabel1.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
            zentevikLabel1.Location = new System.Drawing.Point(10, 216);
            zentevikLabel1.Margin = new Padding(10, 10, 10, 0);
            zentevikLabel1.Name = "zentevikLabel1";
            zentevikLabel1.Size = new System.Drawing.Size(214, 82);
            zentevikLabel1.TabIndex = 1;
            zentevikLabel1.Text = "";
            zentevikLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboCctControl
            // 
            cboCctControl.BackColor = Color.Transparent;
            cboCctControl.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCctControl.LabelText = "  CCT Control";
            cboCctControl.Location = new Point(10, 0);
            cboCctControl.Margin = new Padding(10, 0, 10, 10);
            cboCctControl.Name = "cboCctControl";
            cboCctControl.SelectedIndex = -1;
            cboCctControl.SelectedItem = "";
            cboCctControl.Size = new Size(330, 77);
            cboCctControl.TabIndex = 0;
            cboCctControl.Values = (List<string>)resources.GetObject("cboCctControl.Values");
            cboCctControl.WidgetStatus = BorderStatus.Normal;
            cboCctControl.SelectionChanged += OnSelectionChanged;
            // 
            // ZentevikCctControl
            // 
            AutoScaleDimensions = new SizeF(8F, 9F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            Name = "ZentevikCctControl";
            Size = new Size(332, 35);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
    /// <summary>
    /// Lazily loads localized strings from the embedded LordeMex.Features.ZentevikCctControlStrings
    /// resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute(), global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class ZentevikCctControlStrings {
        
        /// <summary>
        /// Created on the first read of ResourceManager and reused after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While null, GetString looks strings up under the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ZentevikCctControlStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is only built once a string is first requested, so no resource
                // lookup happens at load time.
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LordeMex.Features.ZentevikCctControlStrings", typeof(ZentevikCctControlStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string CctInFlexModeNotSupported {
            get {
                // Looked up on every read under resourceCulture; GetString returns null when no
                // resource has this name.
                return ResourceManager.GetString("CctInFlexModeNotSupported", resourceCulture);
            }
        }
    }
}
