/*
 * Lets the user pick a command type and a command from two drop-down lists, enter a data value and
 * press Send, but only raises events for these actions and sends nothing itself. The owner fills
 * the lists with InitCommandList, swaps the command list with SetFilteredDaliCommands, and reports
 * outcomes through UpdateUi, ShowErrorMessageBox or ChangeResultLabel. A shared flag stops list
 * rebinding from raising selection events. The internal properties and methods throw
 * ObjectDisposedException once the control is disposed.
 */
using LordeMex;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Utility;

namespace MultiOne.Forms.Commands.CommandsControl
{
	internal partial class CommandsCommander : UserControl
	{
		/// <summary>
		/// True only while a DataSource is being assigned, since rebinding can fire
		/// SelectedIndexChanged; both selection handlers check it so owners hear only user choices.
		/// </summary>
		bool _suspendEventHandling;
		internal event EventHandler OnSendButtonClicked;
		internal event EventHandler OnSelectedIndexChanged;
		internal event EventHandler OnSelectedCommandsIndexChanged;
		internal event EventHandler ValuesChanged;

		internal string DataTextBoxText
		{
			get { CheckDisposedStatus(); return tbData.Text; }
			set { CheckDisposedStatus(); tbData.Text = value; }
		}

		internal int CmdComboBoxSelectedValue
		{
			// Gives the selected command's ID because ValueMember is "ID"; when nothing is
			// selected SelectedValue is null and Convert.ToInt32 returns 0.
			get { CheckDisposedStatus(); return Convert.ToInt32(cmdCommands.SelectedValue); }
		}

		internal int CmdType
		{
			get { CheckDisposedStatus(); return cmdTypes.SelectedIndex; }
			set { CheckDisposedStatus(); cmdTypes.SelectedIndex = value; }
		}

		internal int CmdCommands
		{
			get { CheckDisposedStatus(); return cmdCommands.SelectedIndex; }
			set { CheckDisposedStatus(); cmdCommands.SelectedIndex = value; }
		}

		internal CommandsCommander()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		internal void InitCommandList(List<string> types, BindingSource commands)
		{
			CheckDisposedStatus();
			_suspendEventHandling = true;
			cmdTypes.DataSource = types;
			// Display and value members are set before the DataSource so items bind showing Name
			// and yielding ID.
			cmdCommands.DisplayMember = "Name";
			cmdCommands.ValueMember = "ID";
			cmdCommands.DataSource = commands;
			_suspendEventHandling = false;
		}

		internal void UpdateUi(bool success, int value, string messageResult)
		{
			CheckDisposedStatus();
			lblResult.ForeColor = success ? ColorScheme.ZentevikLabelColors.SuccessStatus : ColorScheme.ZentevikLabelColors.ErrorStatus;
			lblResult.Text = messageResult;
			tbData.Text = value.ToString(CultureInfo.InvariantCulture);
		}

		internal void SetFilteredDaliCommands(BindingSource commands)
		{
			CheckDisposedStatus();
			_suspendEventHandling = true;
			// Clearing the old source first lets the members be set again before the new list is
			// bound.
			cmdCommands.DataSource = null;
			cmdCommands.DisplayMember = "Name";
			cmdCommands.ValueMember = "ID";
			cmdCommands.DataSource = commands;
			_suspendEventHandling = false;
		}

		internal void ShowErrorMessageBox(string text, string caption)
		{
			CheckDisposedStatus();
			lblResult.ForeColor = ColorScheme.GeneralColors.TextColor;
			lblResult.Text = CommandsStrings.Failure;
			ZentevikMessageBox.Show(this, text, caption);
		}

		internal void ChangeResultLabel()
		{
			CheckDisposedStatus();
			lblResult.ForeColor = ColorScheme.GeneralColors.TextColor;
			lblResult.Text = Strings.Busy;
			lblResult.ForeColor = ColorScheme.ZentevikLabelColors.SuccessStatus;
			lblResult.Text = CommandsStrings.Success;
		}

		protected void InvokeValuesChanged()
		{
			ValuesChanged?.Invoke(this, new EventArgs());
		}

		private void CheckDisposedStatus()
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		void TextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;

			// Empty text is treated as 0 before parsing.
			if (txtBox.Text.Length == 0)
				txtBox.Text = "0";

			String str = txtBox.Text;
			int value;

			if (!int.TryParse(str, out value))
			{
				txtBox.Text = "0";
			}
			else
			{
				// Clamps to the range 0 to 255, so "300" becomes "255"; text that does not parse
				// becomes "0".
				value = Math.Max(0, value);
				value = Math.Min(255, value);
				txtBox.Text = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		void KeyPressed(object sender, KeyPressEventArgs e)
		{
			// Enter runs validation at once, so the value is clamped and ValuesChanged raised
			// without leaving the box.
			if (e.KeyChar == '\r')
			{
				Validate();
			}

			// Only digits and backspace (code 8) reach the box; any other key is swallowed.
			if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8)
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}

		void SendButtonClicked(object sender, EventArgs e) => OnSendButtonClicked?.Invoke(this, new EventArgs());

		void CmdTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (OnSelectedIndexChanged != null && !_suspendEventHandling)
			{
				OnSelectedIndexChanged(this, new EventArgs());
			}
		}

		void CmdCommandsComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (OnSelectedCommandsIndexChanged != null && !_suspendEventHandling)
			{
				OnSelectedCommandsIndexChanged(this, new EventArgs());
			}
		}

		void TextBoxValidated(object sender, EventArgs e)
		{
			// Runs after TextBoxValidating has clamped the text, then tells owners through
			// ValuesChanged.
			Threading.ExecuteAction(() => DataTextBoxText = tbData.Text, this);
			InvokeValuesChanged();
		}
	}
}
