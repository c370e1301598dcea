/*
 * Pairs a caption label with a combo box in one row and exposes the combo box's items, selection,
 * data binding and border status as properties of a single control. Most setters wrap their change
 * in an action and pass it, with this control, to Utility.Threading.ExecuteAction. The
 * SelectedIndex and SelectedItem getters call Invoke themselves when used off the combo box's
 * thread. Every public accessor and method other than the constructor first calls CheckDispose, so
 * use after disposal throws. Selection changes in the inner combo box are forwarded as
 * SelectionChanged, except while SetDataSource is rebinding.
 */
namespace LordeMex
{
   using System;
   using System.Collections.Generic;
   using System.Runtime.InteropServices;
   using System.Windows.Forms;
   using System.Drawing;
   using Utility;

   [ComVisible(false)]
   public class ZentevikComboBoxSelection : UserControl, IWidgetStatus
   {
      /// <summary>
      /// Set by SetDataSource during rebinding so that index changes caused by the rebinding are
      /// not forwarded as SelectionChanged.
      /// </summary>
      private bool _suspendEvent;
      private ZentevikComboBox comboBox1;
      private ZentevikLabel label1;
      private TableLayoutPanel tableLayoutPanel1;

      #region Constructor

      public ZentevikComboBoxSelection()
      {
         InitializeComponent();
         comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
         // CreateControl creates the window handles now, before the control is shown, so
         // InvokeRequired and Invoke have a handle to work with.
         CreateControl();
      }

      #endregion

      #region WidgetStatus

      /// <summary>
      /// Reads and writes the inner combo box's border status directly, without marshaling to
      /// another thread.
      /// </summary>
      public BorderStatus WidgetStatus
      {
         get
         {
            CheckDispose();
            return comboBox1.WidgetStatus;
         }
         set
         {
            CheckDispose();
            comboBox1.WidgetStatus = value;
         }
      }

      #endregion

      #region Public properties and methods

      public new event EventHandler SelectionChanged;

      public string LabelText
      {
         get
         {
            CheckDispose();
            return label1.Text;
         }
         set
         {
            CheckDispose();
            var safeWriteVariable = value;

            System.Action action = () => label1.Text = safeWriteVariable;
            Utility.Threading.ExecuteAction(action,this);
         }
      }

      public int SelectedIndex
      {
         get
         {
            CheckDispose();
            var calculatedValue = -1;

            // Invoke blocks until the lambda has run on the combo box's thread, so calculatedValue
            // already holds the read index when it is returned; -1 means nothing is selected.
            if (comboBox1.InvokeRequired)
               comboBox1.Invoke(new Action<ZentevikComboBox>(comboBox => calculatedValue = comboBox.SelectedIndex), comboBox1);
            else
               calculatedValue = comboBox1.SelectedIndex;

            return calculatedValue;
         }
         set
         {
            CheckDispose();
            var safeWriteVariable = value;

            // Only indexes below the item count are applied and larger ones are silently ignored;
            // -1 also passes this check and clears the selection.
            if (safeWriteVariable < comboBox1.Items.Count)
            {
               System.Action action = () => comboBox1.SelectedIndex = safeWriteVariable;
               Utility.Threading.ExecuteAction(action,this);
            }
         }
      }

      public string SelectedItem
      {
         get
         {
            CheckDispose();
            var calculatedValue = string.Empty;

            if (comboBox1.InvokeRequired)
               comboBox1.Invoke(new Action<ZentevikComboBox>(comboBox => calculatedValue = comboBox.SelectedItem?.ToString()), comboBox1);
            else
               calculatedValue = comboBox1.SelectedItem?.ToString() ?? string.Empty;

            return calculatedValue;
         }
         set
         {
            CheckDispose();
            var safeWriteVariable = value;

            System.Action action = () => comboBox1.SelectedItem = safeWriteVariable;
            Utility.Threading.ExecuteAction(action,this);
         }
      }

      public List<string> Values
      {
         get
         {
            CheckDispose();

            // A new list of each item's ToString text, so changing the returned list never changes
            // the combo box.
            List<string> safeReadVariable = new List<string>();

            foreach (var comboObject in comboBox1.Items)
               safeReadVariable.Add(comboObject.ToString());

            return safeReadVariable;
         }
         set
         {
            CheckDispose();

            // A null list is ignored and the current items stay; otherwise the items are cleared
            // first and each string is then added through its own action.
            if (value != null)
            {
               var list = value;

               Utility.Threading.ExecuteAction(ClearItems, this);

               foreach (var val in list)
               {
                  var lampType = val;

                  System.Action action = () => comboBox1.Items.Add(lampType);

                  Utility.Threading.ExecuteAction(action,this);
               }
            }
         }
      }

      public void SetDataSource(Dictionary<int, string> dataSource)
      {
         CheckDispose();

         // The flag is raised before the rebinding starts, and finally lowers it again even if the
         // binding throws.
         _suspendEvent = true;

         try
         {
            Utility.Threading.ExecuteAction(()=>comboBox1.DataSource = null,this); //It is necessary to clear previous bind of a new combo box.
            // ValueMember names the member of each bound pair that SelectedValue uses, so
            // SetSelectedValue matches against it.
            comboBox1.ValueMember = Properties.Resources.ValueMemberStr;
            Utility.Threading.ExecuteAction(() => comboBox1.DataSource = new BindingSource(new List<KeyValuePair<int, string>>(dataSource), null),this); // A list: Mono's BindingSource throws on an empty Dictionary.
            comboBox1.DisplayMember = Properties.Resources.DisplayMemberStr;
         }
         finally
         {
            _suspendEvent = false;
         }
      }

      public void SetSelectedValue(int selectedValue)
      {
         CheckDispose();
         var safeWriteVariable = selectedValue;

         // Selects the bound entry whose ValueMember equals the given number, through the binding
         // set up in SetDataSource.
         System.Action action = () => comboBox1.SelectedValue = safeWriteVariable;
         Utility.Threading.ExecuteAction(action,this);
      }

      public ComboBoxStyle DropDownStyle
      {
         get
         {
            CheckDispose();
            return comboBox1.DropDownStyle;
         }
         set
         {
            CheckDispose();
            var safeWriteVariable = value;

            System.Action action = () => comboBox1.DropDownStyle = safeWriteVariable;
            Utility.Threading.ExecuteAction(action,this);
         }
      }

      #endregion

      protected override void Dispose(bool disposing)
      {
         // A new delegate for the same target and method compares equal, so this removes the
         // handler added in the constructor.
         comboBox1.SelectedIndexChanged -= new EventHandler(comboBox1_SelectedIndexChanged);

         base.Dispose(disposing);
      }

      #region Private methods

      private void CheckDispose()
      {
         //Object dispose exception.
         if (IsDisposed)
            throw new ObjectDisposedException(GetType().Name);
      }

      private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (!_suspendEvent)
         {
            // Copying to a local keeps the null check and the call on the same delegate, even if a
            // subscriber detaches in between.
            var handler = SelectionChanged;
            if (handler == null)
               return;

            // This control, not the inner combo box, is passed as the sender, together with the
            // original event arguments.
            handler(this, e);
         }
      }

      private void ClearItems()
      {
         comboBox1.Items.Clear();
      }

      /// <summary>
      /// Builds three columns, a 120 px label, a 180 px combo box and the remaining width, plus a
      /// first row of 28 px that matches the control's height; layout stays suspended until setup
      /// is done.
      /// </summary>
      private void InitializeComponent()
      {
         tableLayoutPanel1 = new TableLayoutPanel();
         comboBox1 = new ZentevikComboBox();
         label1 = new ZentevikLabel();
         tableLayoutPanel1.SuspendLayout();
         SuspendLayout();

         tableLayoutPanel1.ColumnCount = 3;
         tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
         tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
         tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         tableLayoutPanel1.Controls.Add(label1, 0, 0);
         tableLayoutPanel1.Controls.Add(comboBox1, 1, 0);
         tableLayoutPanel1.Dock = DockStyle.Fill;
         tableLayoutPanel1.Location = new Point(0, 0);
         tableLayoutPanel1.Name = "tableLayoutPanel1";
         tableLayoutPanel1.RowCount = 2;
         tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
         tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         tableLayoutPanel1.Size = new Size(400, 28);
         tableLayoutPanel1.TabIndex = 2;

         comboBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         comboBox1.BackColor = Color.White;
         comboBox1.DropDownStyle = ComboBoxStyle.Simple;
         comboBox1.Font = new Font(FontFamily.GenericSansSerif, 9F);
         comboBox1.FormattingEnabled = true;
         comboBox1.Location = new Point(123, 3);
         comboBox1.Name = "comboBox1";
         comboBox1.Size = new Size(174, 21);
         comboBox1.TabIndex = 0;

         label1.Anchor = AnchorStyles.Left;
         label1.AutoSize = true;
         label1.BackColor = Color.FromArgb(64, 64, 64);
         label1.Font = new Font(FontFamily.GenericSansSerif, 9F);
         label1.ForeColor = Color.FromArgb(224, 224, 224);
         label1.Location = new Point(3, 7);
         label1.Name = "label1";
         label1.Size = new Size(41, 15);
         label1.TabIndex = 1;
         label1.Text = "label1";
         label1.TextAlign = ContentAlignment.MiddleLeft;

         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         BackColor = Color.Transparent;
         Controls.Add(tableLayoutPanel1);
         Name = "ZentevikComboBoxSelection";
         Size = new Size(400, 28);
         tableLayoutPanel1.ResumeLayout(false);
         tableLayoutPanel1.PerformLayout();
         ResumeLayout(false);
      }

      #endregion

   }
}
