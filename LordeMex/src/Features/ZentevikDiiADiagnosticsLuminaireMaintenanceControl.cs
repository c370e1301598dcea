/*
 * Shows three numeric text boxes with caption labels in one table layout panel. For each box it
 * exposes the text, the border status and a status message as properties. The constructor builds a
 * status decorator around each box after InitializeComponent has created the boxes. Message
 * properties go through those decorators, while status properties use the box's WidgetStatus.
 * Status, message and ConfiguringAllowed writes are handed to Threading.ExecuteAction with this
 * control, but text writes go straight to the box. Every public accessor throws
 * ObjectDisposedException once the control is disposed, and each box's Validating event raises the
 * matching public event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LordeMex;
using System.ComponentModel;
using Utility;

namespace LordeMex.Features
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ZentevikDiiADiagnosticsLuminaireMaintenanceControl : UserControl
	{
		/// <summary>
		/// Wraps RatedMedianzentevikNumericTextbox and holds its status message. This decorator and
		/// the two below are disposed in Dispose before the base control.
		/// </summary>
		private readonly ZentevikStatusDecorator _decoratorRatedMedianUsefulLifeOfLuminaire;

		private readonly ZentevikStatusDecorator _decoratorInternalControlGearReferenceTemperature;

		private readonly ZentevikStatusDecorator _decoratorRatedMedianUsefulLightSourceStarts;

		/// <summary>
		/// Defaults to false; a set toggles the layout panel's Enabled state when the flag or the panel differs from the value.
		/// </summary>
		private bool _configuringAllowed;

		/// <summary>
		/// Constructor
		/// </summary>
		public ZentevikDiiADiagnosticsLuminaireMaintenanceControl()
		{
			// Must run before the decorators are built, because it creates the text boxes they
			// wrap; until then those fields are null.
			InitializeComponent();

			this._decoratorRatedMedianUsefulLifeOfLuminaire = new ZentevikStatusDecorator(RatedMedianzentevikNumericTextbox);
			this._decoratorInternalControlGearReferenceTemperature = new ZentevikStatusDecorator(InternalControlzentevikNumericTextbox);
			this._decoratorRatedMedianUsefulLightSourceStarts = new ZentevikStatusDecorator(RatedMedianUsefulLightzentevikNumericTextbox);
		}

		/// <summary>
		/// Raised when the rated median useful life of the luminaire is validated
		/// </summary>
		public event EventHandler RatedLuminaireChanged;

		/// <summary>
		/// Raised when the internal control gear reference temperature is validated
		/// </summary>
		public event EventHandler InternalControlGearChanged;

		/// <summary>
		/// Raised when the rated median useful light source starts are validated
		/// </summary>
		public event EventHandler RatedMedianLightSourceStartChanged;

		/// <summary>
		/// SetRatedMedianUsefulLifeOfLuminaireMultiplyFactor
		/// </summary>
		/// <param name="multiplyFactor"></param>
		public void SetRatedMedianUsefulLifeOfLuminaireMultiplyFactor(Int32 multiplyFactor)
		{
			// Empty text is skipped so that Convert.ToInt32 is never called on it. Other
			// non-integer text makes Convert.ToInt32 throw FormatException. For example, "150"
			// with a factor of 1000 is written back as "150000".
			if (RatedMedianzentevikNumericTextbox.Text != string.Empty)
			{
				RatedMedianzentevikNumericTextbox.Text = (Convert.ToInt32(RatedMedianzentevikNumericTextbox.Text) * multiplyFactor).ToString();
			}
		}

		/// <summary>
		/// SetRatedMedianUsefulLightSourceStartsMultiplyFactor
		/// </summary>
		/// <param name="multiplyFactor"></param>
		public void SetRatedMedianUsefulLightSourceStartsMultiplyFactor(Int32 multiplyFactor)
		{
			// Same scaling as the luminaire life box, applied to the light source starts box. For
			// example, "20" with a factor of 1000 becomes "20000".
			if (RatedMedianUsefulLightzentevikNumericTextbox.Text != string.Empty)
			{
				RatedMedianUsefulLightzentevikNumericTextbox.Text = (Convert.ToInt32(RatedMedianUsefulLightzentevikNumericTextbox.Text) * multiplyFactor).ToString();
			}
		}

		/// <summary>
		/// RatedMedianUsefulLifeOfLuminaire
		/// </summary>
		public string RatedMedianUsefulLifeOfLuminaire
		{
			get
			{
				EnsureNotDisposed();
				return RatedMedianzentevikNumericTextbox.Text;
			}
			set
			{
				EnsureNotDisposed();
				// value.ToString() returns the same string, and a null value throws
				// NullReferenceException here before the box is changed.
				RatedMedianzentevikNumericTextbox.Text = value.ToString();
			}
		}

		/// <summary>
		/// RatedMedianUsefulLifeOfLuminaireStatus
		/// </summary>
		public BorderStatus RatedMedianUsefulLifeOfLuminaireStatus
		{
			get
			{
				EnsureNotDisposed();
				// Read directly from the box, without going through Threading.ExecuteAction as the
				// setter does.
				return RatedMedianzentevikNumericTextbox.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				// The box's WidgetStatus is assigned inside the lambda that
				// Threading.ExecuteAction receives together with this control.
				Threading.ExecuteAction(() => RatedMedianzentevikNumericTextbox.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// RatedMedianUsefulLifeOfLuminaireMessage
		/// </summary>
		public string RatedMedianUsefulLifeOfLuminaireMessage
		{
			get
			{
				EnsureNotDisposed();
				// The message lives in the decorator, not in the text box, so it is read back from
				// the same decorator the setter writes.
				return _decoratorRatedMedianUsefulLifeOfLuminaire.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => _decoratorRatedMedianUsefulLifeOfLuminaire.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// InternalControlGearReferenceTemperature
		/// </summary>
		public string InternalControlGearReferenceTemperature
		{
			get
			{
				EnsureNotDisposed();
				return InternalControlzentevikNumericTextbox.Text;
			}
			set
			{
				EnsureNotDisposed();
				// A null value throws NullReferenceException here, as in the other text setters.
				InternalControlzentevikNumericTextbox.Text = value.ToString();
			}
		}

		/// <summary>
		/// InternalControlGearReferenceTemperatureStatus
		/// </summary>
		public BorderStatus InternalControlGearReferenceTemperatureStatus
		{
			get
			{
				EnsureNotDisposed();
				return InternalControlzentevikNumericTextbox.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => InternalControlzentevikNumericTextbox.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// InternalControlGearReferenceTemperatureMessage
		/// </summary>
		public string InternalControlGearReferenceTemperatureMessage
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorInternalControlGearReferenceTemperature.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				// Only the decorator built for InternalControlzentevikNumericTextbox is written,
				// so messages for the three boxes stay separate.
				Threading.ExecuteAction(() => _decoratorInternalControlGearReferenceTemperature.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// RatedMedianUsefulLightSourceStarts
		/// </summary>
		public string RatedMedianUsefulLightSourceStarts
		{
			get
			{
				EnsureNotDisposed();
				return RatedMedianUsefulLightzentevikNumericTextbox.Text;
			}
			set
			{
				EnsureNotDisposed();
				RatedMedianUsefulLightzentevikNumericTextbox.Text = value.ToString();
			}
		}

		/// <summary>
		/// RatedMedianUsefulLightSourceStartsStatus
		/// </summary>
		public BorderStatus RatedMedianUsefulLightSourceStartsStatus
		{
			get
			{
				EnsureNotDisposed();
				return RatedMedianUsefulLightzentevikNumericTextbox.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();
				// Same marshalled write as the other two status setters, aimed at the light source
				// starts box.
				Threading.ExecuteAction(() => RatedMedianUsefulLightzentevikNumericTextbox.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// RatedMedianUsefulLightSourceStartsMessage
		/// </summary>
		public string RatedMedianUsefulLightSourceStartsMessage
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorRatedMedianUsefulLightSourceStarts.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();
				Threading.ExecuteAction(() => _decoratorRatedMedianUsefulLightSourceStarts.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// ConfiguringAllowed
		/// </summary>
		public Boolean ConfiguringAllowed
		{
			get
			{
				EnsureNotDisposed();
				// Returns the stored flag rather than the panel's Enabled state, so the two can
				// differ until the first set.
				return this._configuringAllowed;
			}
			set
			{
				EnsureNotDisposed();
				// The flag starts false while the panel itself starts enabled, so the panel's
				// state is compared as well as the flag.
				if (this._configuringAllowed != value || this.tlpDiiADiagnosticsLuminaireMaintenance.Enabled != value)
				{
					// The flag is stored at once, before the panel write that
					// Threading.ExecuteAction carries out.
					this._configuringAllowed = value;
					// The marshalled write only runs when the flag or panel differs from the value,
					// so repeated sets with the same value do not touch the layout panel.
					Threading.ExecuteAction(() => this.tlpDiiADiagnosticsLuminaireMaintenance.Enabled = value, this);
				}
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(Boolean disposing)
		{
			// All three decorators are disposed whatever the disposing argument is, and before
			// base.Dispose runs.
			this._decoratorRatedMedianUsefulLifeOfLuminaire.Dispose();
			this._decoratorInternalControlGearReferenceTemperature.Dispose();
			this._decoratorRatedMedianUsefulLightSourceStarts.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// EnsureNotDisposed
		/// </summary>
		private void EnsureNotDisposed()
		{
			// After this throws, none of the public properties or the multiply methods that call
			// it touch the boxes or decorators.
			if (IsDisposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		/// <summary>
		/// RatedMedianzentevikNumericTextbox_Validating
		/// </summary>
		private void RatedMedianzentevikNumericTextbox_Validating(object sender, CancelEventArgs e)
		{
			// With no subscribers the handler returns and raises nothing. e.Cancel is never set,
			// so these handlers never block focus from leaving the box.
			if (RatedLuminaireChanged == null)
				return;

			this.RatedLuminaireChanged(this, new EventArgs());
		}

		/// <summary>
		/// InternalControlzentevikNumericTextbox_Validating
		/// </summary>
		private void InternalControlzentevikNumericTextbox_Validating(object sender, CancelEventArgs e)
		{
			// Raised for the temperature box; like the others, it fires on every validation, not
			// only when the text has changed.
			if (InternalControlGearChanged == null)
				return;

			this.InternalControlGearChanged(this, new EventArgs());
		}

		/// <summary>
		/// RatedMedianUsefulLightzentevikNumericTextbox_Validating
		/// </summary>
		private void RatedMedianUsefulLightzentevikNumericTextbox_Validating(object sender, CancelEventArgs e)
		{
			// Raised for the light source starts box, with this control as the sender and empty
			// EventArgs.
			if (this.RatedMedianLightSourceStartChanged == null)
				return;

			this.RatedMedianLightSourceStartChanged(this, new EventArgs());
		}

		/// <summary>
		/// ComponentInitialization
		/// </summary>
		private void InitializeComponent()
		{
			tlpDiiADiagnosticsLuminaireMaintenance = new System.Windows.Forms.TableLayoutPanel();
			lblRatedMedianUsefulLifeOfLuminaire = new ZentevikLabel();
			lblInternalControlGearReferenceTemperature = new ZentevikLabel();
			lblRatedMedianUsefulLightSourceStarts = new ZentevikLabel();
			RatedMedianzentevikNumericTextbox = new ZentevikNumericWithSpecialCharacterTextbox();
			InternalControlzentevikNumericTextbox = new ZentevikNumericWithSpecialCharacterTextbox();
			RatedMedianUsefulLightzentevikNumericTextbox = new ZentevikNumericWithSpecialCharacterTextbox();
			RatedMedianzentevikLabel = new ZentevikLabel();
			InternalControlzentevikLabel = new ZentevikLabel();
			tlpDiiADiagnosticsLuminaireMaintenance.SuspendLayout();
			SuspendLayout();
			//
			// tlpDiiADiagnosticsLuminaireMaintenance
			//
			tlpDiiADiagnosticsLuminaireMaintenance.ColumnCount = 10;
			tlpDiiADiagnosticsLuminaireMaintenance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 107F));
			tlpDiiADiagnosticsLuminaireMaintenance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 108F));
			tlpDiiADiagnosticsLuminaireMaintenance.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 109F));
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(this.lblRatedMedianUsefulLifeOfLuminaire, 2, 2);
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(this.lblInternalControlGearReferenceTemperature, 2, 0);
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(this.lblRatedMedianUsefulLightSourceStarts, 2, 3);
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(RatedMedianzentevikNumericTextbox, 0, 2);
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(InternalControlzentevikNumericTextbox, 0, 0);
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(RatedMedianUsefulLightzentevikNumericTextbox, 0, 3);
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(InternalControlzentevikLabel, 3, 0);
			tlpDiiADiagnosticsLuminaireMaintenance.Controls.Add(RatedMedianzentevikLabel, 3, 2);
			tlpDiiADiagnosticsLuminaireMaintenance.Dock = System.Windows.Forms.DockStyle.Top;
			tlpDiiADiagnosticsLuminaireMaintenance.Location = new System.Drawing.Point(2, 2);
			tlpDiiADiagnosticsLuminaireMaintenance.Name = "tlpDiiADiagnosticsLuminaireMaintenance";
			tlpDiiADiagnosticsLuminaireMaintenance.RowCount = 11;
			tlpDiiADiagnosticsLuminaireMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 110F));
			tlpDiiADiagnosticsLuminaireMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 111F));
			tlpDiiADiagnosticsLuminaireMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
			tlpDiiADiagnosticsLuminaireMaintenance.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpDiiADiagnosticsLuminaireMaintenance.Size = new System.Drawing.Size(253, 314);
			tlpDiiADiagnosticsLuminaireMaintenance.TabIndex = 2;
			//
			// lblRatedMedianUsefulLifeOfLuminaire
			//
			lblRatedMedianUsefulLifeOfLuminaire.AutoSize = false;
			lblRatedMedianUsefulLifeOfLuminaire.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			lblRatedMedianUsefulLifeOfLuminaire.Dock = System.Windows.Forms.DockStyle.Fill;
			lblRatedMedianUsefulLifeOfLuminaire.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblRatedMedianUsefulLifeOfLuminaire.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
			lblRatedMedianUsefulLifeOfLuminaire.Location = new System.Drawing.Point(10, 2);
			lblRatedMedianUsefulLifeOfLuminaire.Name = "lblRatedMedianUsefulLifeOfLuminaire";
			lblRatedMedianUsefulLifeOfLuminaire.Size = new System.Drawing.Size(315, 147);
			lblRatedMedianUsefulLifeOfLuminaire.TabIndex = 2;
			lblRatedMedianUsefulLifeOfLuminaire.Text = "RatedMedianUsefulLifeOfLuminaire";
			lblRatedMedianUsefulLifeOfLuminaire.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblInternalControlGearReferenceTemperature
			//
			lblInternalControlGearReferenceTemperature.AutoSize = false;
			lblInternalControlGearReferenceTemperature.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			lblInternalControlGearReferenceTemperature.Dock = System.Windows.Forms.DockStyle.Fill;
			lblInternalControlGearReferenceTemperature.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblInternalControlGearReferenceTemperature.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
			lblInternalControlGearReferenceTemperature.Location = new System.Drawing.Point(10, 147);
			lblInternalControlGearReferenceTemperature.Name = "lblInternalControlGearReferenceTemperature";
			lblInternalControlGearReferenceTemperature.Size = new System.Drawing.Size(315, 40);
			lblInternalControlGearReferenceTemperature.TabIndex = 0;
			lblInternalControlGearReferenceTemperature.Text = "InternalControlGearReferenceTemperature";
			lblInternalControlGearReferenceTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblRatedMedianUsefulLightSourceStarts
			//
			lblRatedMedianUsefulLightSourceStarts.AutoSize = false;
			lblRatedMedianUsefulLightSourceStarts.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			lblRatedMedianUsefulLightSourceStarts.Dock = System.Windows.Forms.DockStyle.Fill;
			lblRatedMedianUsefulLightSourceStarts.Font = new Font("Microsoft Sans Serif", 8.25F);
			lblRatedMedianUsefulLightSourceStarts.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
			lblRatedMedianUsefulLightSourceStarts.Location = new System.Drawing.Point(10, 19);
			lblRatedMedianUsefulLightSourceStarts.Name = "lblRatedMedianUsefulLightSourceStarts";
			lblRatedMedianUsefulLightSourceStarts.Size = new System.Drawing.Size(315, 20);
			lblRatedMedianUsefulLightSourceStarts.TabIndex = 3;
			lblRatedMedianUsefulLightSourceStarts.Text = "RatedMedianUsefulLightSourceStarts";
			lblRatedMedianUsefulLightSourceStarts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// RatedMedianzentevikNumericTextbox
			//
			RatedMedianzentevikNumericTextbox.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			RatedMedianzentevikNumericTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			RatedMedianzentevikNumericTextbox.Font = new Font("Microsoft Sans Serif", 8.25F);
			RatedMedianzentevikNumericTextbox.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
			RatedMedianzentevikNumericTextbox.Location = new System.Drawing.Point(316, 66);
			RatedMedianzentevikNumericTextbox.Margin = new Padding(10, 66, 1, 10);
			RatedMedianzentevikNumericTextbox.MaxLength = 12;
			RatedMedianzentevikNumericTextbox.Name = "RatedMedianzentevikNumericTextbox";
			RatedMedianzentevikNumericTextbox.Size = new System.Drawing.Size(135, 21);
			RatedMedianzentevikNumericTextbox.TabIndex = 10;
			RatedMedianzentevikNumericTextbox.WidgetStatus = BorderStatus.Normal;
			RatedMedianzentevikNumericTextbox.Validating += new CancelEventHandler(RatedMedianzentevikNumericTextbox_Validating);
			//
			// InternalControlzentevikNumericTextbox
			//
			InternalControlzentevikNumericTextbox.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			InternalControlzentevikNumericTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			InternalControlzentevikNumericTextbox.Font = new Font("Microsoft Sans Serif", 8.25F);
			InternalControlzentevikNumericTextbox.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
			InternalControlzentevikNumericTextbox.Location = new System.Drawing.Point(316, 7);
			InternalControlzentevikNumericTextbox.Margin = new Padding(10, 66, 1, 10);
			InternalControlzentevikNumericTextbox.MaxLength = 10;
			InternalControlzentevikNumericTextbox.Name = "InternalControlzentevikNumericTextbox";
			InternalControlzentevikNumericTextbox.Size = new System.Drawing.Size(135, 21);
			InternalControlzentevikNumericTextbox.TabIndex = 11;
			InternalControlzentevikNumericTextbox.WidgetStatus = BorderStatus.Normal;
			InternalControlzentevikNumericTextbox.Validating += new CancelEventHandler(InternalControlzentevikNumericTextbox_Validating);
			//
			// RatedMedianUsefulLightzentevikNumericTextbox
			//
			RatedMedianUsefulLightzentevikNumericTextbox.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			RatedMedianUsefulLightzentevikNumericTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			RatedMedianUsefulLightzentevikNumericTextbox.Font = new Font("Microsoft Sans Serif", 8.25F);
			RatedMedianUsefulLightzentevikNumericTextbox.ForeColor = System.Drawing.Color.FromArgb(2, 2, 2);
			RatedMedianUsefulLightzentevikNumericTextbox.Location = new System.Drawing.Point(316, 205);
			RatedMedianUsefulLightzentevikNumericTextbox.Margin = new Padding(10, 66, 1, 10);
			RatedMedianUsefulLightzentevikNumericTextbox.MaxLength = 13;
			RatedMedianUsefulLightzentevikNumericTextbox.Name = "RatedMedianUsefulLightzentevikNumericTextbox";
			RatedMedianUsefulLightzentevikNumericTextbox.Size = new System.Drawing.Size(135, 21);
			RatedMedianUsefulLightzentevikNumericTextbox.TabIndex = 1;
			RatedMedianUsefulLightzentevikNumericTextbox.WidgetStatus = BorderStatus.Normal;
			RatedMedianUsefulLightzentevikNumericTextbox.Validating += new CancelEventHandler(RatedMedianUsefulLightzentevikNumericTextbox_Validating);
			//
			// RatedMedianzentevikLabel
			//
			RatedMedianzentevikLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			RatedMedianzentevikLabel.AutoSize = false;
			RatedMedianzentevikLabel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			RatedMedianzentevikLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
			RatedMedianzentevikLabel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
			RatedMedianzentevikLabel.Location = new System.Drawing.Point(317, 79);
			RatedMedianzentevikLabel.Name = "RatedMedianzentevikLabel";
			RatedMedianzentevikLabel.Size = new System.Drawing.Size(69, 87);
			RatedMedianzentevikLabel.TabIndex = 12;
			RatedMedianzentevikLabel.Text = "hr.";
			RatedMedianzentevikLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			//
			// InternalControlzentevikLabel
			//
			InternalControlzentevikLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			InternalControlzentevikLabel.AutoSize = false;
			InternalControlzentevikLabel.BackColor = System.Drawing.Color.FromArgb(33, 33, 33);
			InternalControlzentevikLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
			InternalControlzentevikLabel.ForeColor = System.Drawing.Color.FromArgb(28, 28, 28);
			InternalControlzentevikLabel.Location = new System.Drawing.Point(317, 220);
			InternalControlzentevikLabel.Name = "InternalControlzentevikLabel";
			InternalControlzentevikLabel.Size = new System.Drawing.Size(165, 87);
			InternalControlzentevikLabel.TabIndex = 13;
			InternalControlzentevikLabel.Text = "°C";
			InternalControlzentevikLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ZentevikDiiADiagnosticsLuminaireMaintenanceControl
			//
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 9F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(tlpDiiADiagnosticsLuminaireMaintenance);
			Name = "ZentevikDiiADiagnosticsLuminaireMaintenanceControl";
			Size = new System.Drawing.Size(253, 314);
			tlpDiiADiagnosticsLuminaireMaintenance.ResumeLayout(false);
			tlpDiiADiagnosticsLuminaireMaintenance.PerformLayout();
			ResumeLayout(false);
		}
		#region Controls

		/// <summary>
		/// Its Enabled state follows ConfiguringAllowed. Each text box sits in column 0 and its
		/// caption in column 2, in rows 0, 2 and 3. Unit labels sit in column 3 in rows 0 and 2
		/// only.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tlpDiiADiagnosticsLuminaireMaintenance;

		private ZentevikLabel lblRatedMedianUsefulLifeOfLuminaire;

		private ZentevikLabel lblInternalControlGearReferenceTemperature;

		private ZentevikLabel lblRatedMedianUsefulLightSourceStarts;

		/// <summary>
		/// Typed input is capped at 12 characters; Validating raises RatedLuminaireChanged.
		/// </summary>
		private ZentevikNumericWithSpecialCharacterTextbox RatedMedianzentevikNumericTextbox;

		/// <summary>
		/// Typed input is capped at 10 characters; Validating raises InternalControlGearChanged.
		/// </summary>
		private ZentevikNumericWithSpecialCharacterTextbox InternalControlzentevikNumericTextbox;

		/// <summary>
		/// Typed input is capped at 13 characters; Validating raises
		/// RatedMedianLightSourceStartChanged.
		/// </summary>
		private ZentevikNumericWithSpecialCharacterTextbox RatedMedianUsefulLightzentevikNumericTextbox;

		/// <summary>
		/// Shows the fixed unit text "hr." beside the luminaire life box, in row 2.
		/// </summary>
		private ZentevikLabel RatedMedianzentevikLabel;

		/// <summary>
		/// Shows the fixed unit text "°C" beside the temperature box, in row 0.
		/// </summary>
		private ZentevikLabel InternalControlzentevikLabel;
		#endregion
	}
}
