using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MultiOne.Forms.Theme;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace MultiOne.Tests
{
	public class DockingTests
	{
		/// <summary>
		/// The full-size auto-hide strip must stay behind a docked window (the Network panel), else
		/// under Mono it takes every click meant for that window's buttons.
		/// </summary>
		[Fact]
		public void AutoHideStripStaysBehindDockedWindows()
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try
				{
					using (var form = new Form { Size = new Size(600, 400) })
					{
						var panel = new MultiOneDockPanel { Dock = DockStyle.Fill };
						form.Controls.Add(panel);
						form.Show();
						new DockContent { Text = "Network" }.Show(panel, DockState.DockLeft);
						Application.DoEvents();
						Assert.IsAssignableFrom<AutoHideStripBase>(panel.Controls[panel.Controls.Count - 1]);
						form.Close();
					}
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(60000));
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}
	}
}
