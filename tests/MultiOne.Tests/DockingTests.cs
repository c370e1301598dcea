using System.Windows.Forms;
using MultiOne.Forms.Theme;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace MultiOne.Tests
{
	[Collection(nameof(Screens))]
	public class DockingTests
	{
		/// <summary>
		/// The full-size auto-hide strip must stay behind a docked window (the Network panel), else
		/// under Mono it takes every click meant for that window's buttons.
		/// </summary>
		[Fact]
		public void AutoHideStripStaysBehindDockedWindows()
		{
			LordeMexControlTests.ShowInForm(() => new MultiOneDockPanel { Dock = DockStyle.Fill }, panel =>
			{
				new DockContent { Text = "Network" }.Show(panel, DockState.DockLeft);
				Application.DoEvents();
				Assert.IsAssignableFrom<AutoHideStripBase>(panel.Controls[panel.Controls.Count - 1]);
			});
		}
	}
}
