using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LordeMex;


namespace LordeMex
{
    /// <summary>
    /// Column whose template and new cells are ZentevikDataGridViewCheckBoxCell.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikDataGridViewCheckBoxColumn : DataGridViewColumn
    {

        public ZentevikDataGridViewCheckBoxColumn() :
            base(new ZentevikDataGridViewCheckBoxCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {

                // Ensure that the cell used for the template is a ZentevikDataGridViewCheckBoxCell.
                if (value != null )
                {
                    if (!value.GetType().IsAssignableFrom(typeof(ZentevikDataGridViewCheckBoxCell)))
                    {
                        throw new InvalidCastException("Must be a ZentevikCheckBoxCell");
                    }
                }
                base.CellTemplate = value;
            }
        }
    }


    /// <summary>
    /// Boolean cell painted with a ZentevikCheckBox instead of the stock glyph.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikDataGridViewCheckBoxCell : DataGridViewCheckBoxCell
    {
        public override Type EditType
        {
            // Return null, as there is no editing control for a CheckBoxCell.
            get
            {
                return null;
            }
        }


        // The default data type for the CheckBoxCell is Boolean.
        public override Type ValueType
        {
            get
            {
                return typeof(bool);
            }

        }


        // Provides a default value to use when the user is entering a new row.
        public override object DefaultNewRowValue
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// A single check box per cell instance. It is reconfigured on every Paint before being
        /// drawn.
        /// </summary>
        private readonly ZentevikCheckBox _cb = new ZentevikCheckBox();
    public ZentevikDataGridViewCheckBoxCell()
    : base()
    {

    }

    #region Cell paramaters routines
    protected override void Paint(Graphics graphics,
   Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
   DataGridViewElementStates elementState, object value,
   object formattedValue, string errorText,
   DataGridViewCellStyle cellStyle,
    DataGridViewAdvancedBorderStyle advancedBorderStyle,
   DataGridViewPaintParts paintParts)
    {
        // Clearing Selected stops the base from painting the selection highlight behind the box.
        elementState &= ~DataGridViewElementStates.Selected;
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState,
        value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

        _cb.Enabled = !ReadOnly;
        // A value that is not a bool (null or a database null) is painted as unchecked.
        _cb.Checked = value is bool && (bool)value;
        // Three pixels narrower than the cell: a 100 px cell gives a 97 px box.
        _cb.Width = cellBounds.Width-3;
        _cb.Style = ZentevikCheckBox.DisplayStyle.CheckBoxWithoutIcon;
        _cb.BackColor = cellStyle.BackColor;
        using (Bitmap b = new Bitmap(cellBounds.Width, cellBounds.Height))
        {
            b.MakeTransparent(Control.DefaultBackColor);
            // Drawn at a 2 px offset inside the bitmap, which is then copied onto the cell bounds.
            _cb.DrawToBitmap(b, new Rectangle(2, 2, cellBounds.Width, cellBounds.Height));
            graphics.DrawImage(b, new Rectangle(cellBounds.X + 0, cellBounds.Y + 0, cellBounds.Width, cellBounds.Height));
        }


    }

    #endregion

    #region Mouse and Keyboard EventHandlers

    protected override void OnClick(DataGridViewCellEventArgs e)
    {
        // Read-only cells ignore clicks. Otherwise the bool held in Value is inverted.
        if (!ReadOnly)
        {
            bool value = Value is bool && (bool)Value;
            Value = (value == true) ? false : true;
        }
    }

    #endregion

}

}
