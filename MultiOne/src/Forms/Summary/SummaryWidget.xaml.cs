using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using WForm = System.Windows.Forms;

namespace MultiOne.Forms.Summary
{
    /// <summary>
    /// Interaction logic for SummaryWidget.xaml
    /// </summary>
    public partial class SummaryWidget
    {
        /// <summary>
        /// Starts collapsed, and either AddWidgetView overload makes it visible.
        /// </summary>
        public SummaryWidget()
        {
            InitializeComponent();
            InitVisible(false);
        }

        /// <summary>
        /// Set a new widgetview as the content
        /// </summary>
        /// <param name="element">The WPF UserControl</param>
        public void AddWidgetView(UIElement element)
        {
            // Replaces the whole content, hostGrid included, so views added later through the
            // WinForms overload no longer show.
            this.Content = element;
            InitVisible(true);
        }

        /// <summary>
        /// Add a new widgetview to the host grid
        /// </summary>
        /// <param name="element">The Winforms UserControl</param>
        public void AddWidgetView(WForm.Control element)
        {
            // Each call adds another host to the same grid cell, so several WinForms views
            // overlap. The widget becomes visible only if hostGrid is found.
            var host = new WindowsFormsHost { Child = element };

            if (this.FindName("hostGrid") is Grid hostgrid)
            {
                hostgrid.Children.Add(host);
                InitVisible(true);
            }
        }

        /// <summary>
        /// Update the height of the host grid
        /// </summary>
        /// <param name="height">Desired height</param>
        public void UpdateHeight(int height)
        {
            if (this.FindName("hostGrid") is Grid hostgrid)
            {
                // The height is in WPF device-independent units.
                hostgrid.Height = height;
            }
        }

        private void InitVisible(bool visible)
        {
            this.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
