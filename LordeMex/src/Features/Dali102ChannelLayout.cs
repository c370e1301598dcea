using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// Builds the widgets of one channel of the DALI 102 multi-channel controls
    /// (ZentevikDali102MCControl, ZentevikDali102MC4Control), whose designer parts no file holds.
    /// </summary>
    internal static class Dali102ChannelLayout
    {
        internal static ZentevikDali102Slider Slider(string name, EventHandler changed)
        {
            var slider = new ZentevikDali102Slider { Name = name, Dock = DockStyle.Fill };
            slider.ValueChangedEvent += changed;
            return slider;
        }

        internal static ZentevikCheckBox Mask(string name, EventHandler changed)
        {
            var box = new ZentevikCheckBox { Name = name, LabelText = "MASK" };
            box.CheckChangedEvent += changed;
            return box;
        }

        internal static ZentevikComboBox Combo(string name, EventHandler changed)
        {
            var combo = new ZentevikComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            combo.SelectedIndexChanged += changed;
            return combo;
        }

        internal static ZentevikNumericUpDown Numeric(string name, CancelEventHandler validating, EventHandler changed)
        {
            var numeric = new ZentevikNumericUpDown { Name = name, Maximum = 255 };
            numeric.ValueChanged += changed;
            numeric.Validating += validating;
            return numeric;
        }

        internal static ZentevikNumericUpDown[] Scenes(string suffix)
        {
            var scenes = new ZentevikNumericUpDown[16];
            for (int i = 0; i < 16; i++) scenes[i] = new ZentevikNumericUpDown { Name = "nudScene" + i + suffix, Maximum = 255, Width = 50 };
            return scenes;
        }

        internal static ZentevikCheckBox[] Groups(string suffix)
        {
            var groups = new ZentevikCheckBox[16];
            for (int i = 0; i < 16; i++) groups[i] = new ZentevikCheckBox { Name = "chkGroup" + i + suffix, LabelText = i.ToString(), Width = 50 };
            return groups;
        }

        /// <summary>
        /// A group box holding the sixteen scene or group widgets in two rows, each wired to the
        /// channel's handler.
        /// </summary>
        internal static ZentevikGroupBox Box(string name, string text, Control[] items, CancelEventHandler validating, EventHandler changed)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 8, RowCount = 2 };
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] is ZentevikNumericUpDown numeric)
                {
                    numeric.ValueChanged += changed;
                    numeric.Validating += validating;
                }
                else
                {
                    ((ZentevikCheckBox)items[i]).CheckChangedEvent += changed;
                }
                table.Controls.Add(items[i], i % 8, i / 8);
            }
            var box = new ZentevikGroupBox { Name = name, Text = text, Dock = DockStyle.Fill, Height = 90 };
            box.Controls.Add(table);
            return box;
        }

        internal static GroupBox Channel(int channel, bool enabled, out Panel panel, Control powerOn, Control powerOnMask, Control systemFailure, Control systemFailureMask,
            Control maxLevel, Control minLevel, Control fadeTime, Control fadeRate, Control extendedBase, Control extendedMultiplier,
            Control operatingMode, Control shortAddress, Control scenes, Control groups)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3, RowCount = 9 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            void Row(int row, string label, Control first, Control second)
            {
                table.Controls.Add(new ZentevikLabel { Text = label }, 0, row);
                table.Controls.Add(first, 1, row);
                if (second != null) table.Controls.Add(second, 2, row);
            }
            Row(0, "Power on level", powerOn, powerOnMask);
            Row(1, "System failure level", systemFailure, systemFailureMask);
            Row(2, "Max level", maxLevel, null);
            Row(3, "Min level", minLevel, null);
            Row(4, "Fade time / rate", fadeTime, fadeRate);
            Row(5, "Extended fade time", extendedBase, extendedMultiplier);
            Row(6, "Operating mode / short address", operatingMode, shortAddress);
            table.Controls.Add(scenes, 0, 7);
            table.SetColumnSpan(scenes, 3);
            table.Controls.Add(groups, 0, 8);
            table.SetColumnSpan(groups, 3);
            // The channel is editable only while configuring is allowed (the control's ConfiguringAllowed).
            panel = new Panel { Dock = DockStyle.Fill, AutoSize = true, Enabled = enabled };
            panel.Controls.Add(table);
            var box = new GroupBox { Text = "Channel " + channel, Dock = DockStyle.Top, AutoSize = true };
            box.Controls.Add(panel);
            return box;
        }
    }
}
