using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MultiOne.Forms.Summary
{
    /// <summary>
    /// Summary tab of a device: shows the summaries of its features one below the other, in the
    /// order they were added.
    /// </summary>
    internal class SummaryPanel : UserControl
    {
        private readonly List<KeyValuePair<string, Control>> _items = new List<KeyValuePair<string, Control>>();
        private readonly TableLayoutPanel _layout;

        internal SummaryPanel()
        {
            Dock = DockStyle.Fill;
            _layout = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                ColumnCount = 1
            };
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Controls.Add(_layout);
        }

        internal bool HasAnySummaries => _items.Count > 0;

        /// <summary>
        /// Set when a summary could not be placed; the features form then shows an error tab.
        /// </summary>
        internal bool ErrorOccured { get; private set; }

        internal void AddSummaryItem(string featureId, Control summary)
        {
            _items.Add(new KeyValuePair<string, Control>(featureId, summary));
        }

        /// <summary>
        /// Places every added summary. Row summaries take the full width, graph summaries keep
        /// their own size.
        /// </summary>
        internal void CreateLayout()
        {
            _layout.SuspendLayout();
            _layout.Controls.Clear();
            _layout.RowStyles.Clear();
            _layout.RowCount = _items.Count + 1;
            try
            {
                for (int row = 0; row < _items.Count; row++)
                {
                    Control summary = _items[row].Value;
                    summary.Name = _items[row].Key;
                    var summaryBase = summary as SummaryBase;
                    if (summaryBase != null && summaryBase.ViewType == SummaryViewType.GraphLayout)
                        summary.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    else
                        summary.Dock = DockStyle.Fill;
                    _layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    _layout.Controls.Add(summary, 0, row);
                }
                // The last row takes the remaining height, so the summaries stay at the top.
                _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            }
            catch (Exception)
            {
                ErrorOccured = true;
            }
            finally
            {
                _layout.ResumeLayout();
            }
        }
    }
}
