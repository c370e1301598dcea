using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommLayer;
using LordeMex;
using Utility;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>Help > About: the text MainController.ShowAbout builds and shows in a LordeMex message box.</summary>
	[Collection(nameof(StateMachineTests))]
	public class AboutTests
	{
		private static string TextOf(Control control) => control.Text + "\n" + string.Join("\n", control.Controls.Cast<Control>().Select(TextOf));

		[Fact]
		public void AboutTextHoldsTheApplicationVersionAndTheOperatingSystemName()
		{
			const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			DaliFeatureBus.RegisteredHandler();
			var preferences = new PreferencesManager();
			preferences.SetDefaultPreferences();
			preferences.Preferences.CommunicationMode = CommunicationMode.DALI;
			using (var owner = new Form())
			using (var timer = new Timer { Interval = 100 })
			{
				object controller = Activator.CreateInstance(typeof(PreferencesManager).Assembly.GetType("MultiOne.MainController"), members, null,
					new object[] { null, null, preferences, CommunicationManager.Instance, null, null, owner, new PluginManager.PluginManager(), null, null, null }, null);
				string shown = null;
				timer.Tick += (s, e) =>
				{
					Form box = Application.OpenForms.OfType<ZentevikMessageBox>().FirstOrDefault();
					if (box == null)
						return;
					timer.Stop();
					shown = TextOf(box);
					box.DialogResult = DialogResult.OK;
				};
				timer.Start();

				controller.GetType().GetMethod("ShowAbout", members).Invoke(controller, null);

				Assert.Contains(AssemblyInfo.GetApplicationVersionFull(), shown);
				Assert.Contains(SystemInfo.OperatingSystemName, shown);
			}
		}

		/// <summary>Actions, as the DALI menu collection builds it: the diagnostics export it enables is on the menu.</summary>
		[Fact]
		public void TheDaliActionsMenuOffersTheDiagnosticsExport()
		{
			const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			var actions = new ToolStripMenuItem();
			object collection = Activator.CreateInstance(typeof(PreferencesManager).Assembly.GetType("MultiOne.MenuStrip.DaliMenuStripCollection"), members, null,
				new object[] { null, null, null, null, null, null, null, null, new ToolStrip(), actions, null, null, null, null }, null);

			collection.GetType().GetMethod("CreateActionMenu", members).Invoke(collection, null);

			Assert.Contains("Export diagnostics...", actions.DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));
		}
	}
}
