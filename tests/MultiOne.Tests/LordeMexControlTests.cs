using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using LordeMex;
using LordeMex.Features;
using Xunit;

namespace MultiOne.Tests
{
	/// <summary>Test collection of the tests that build screens: libgdiplus draws text through pango, which crashes when two threads draw at once.</summary>
	[CollectionDefinition(nameof(Screens), DisableParallelization = true)]
	public class Screens
	{
	}

	[Collection(nameof(Screens))]
	public class LordeMexControlTests
	{
		private class NumericBox : ZentevikNumericTextbox
		{
			public bool Refuses(char key) { var e = new KeyPressEventArgs(key); OnKeyPress(e); return e.Handled; }
		}

		private class SignedNumericBox : ZentevikNumericWithSpecialCharacterTextbox
		{
			public bool Refuses(char key) { var e = new KeyPressEventArgs(key); OnKeyPress(e); return e.Handled; }
		}

		private class ClickableTrackBar : ZentevikTrackBar
		{
			public void ClickAt(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
		}

		/// <summary>
		/// Creates the control on an STA thread, shows it in a Form (under Xvfb) and runs the check there;
		/// with shown false the form holding it is not shown.
		/// </summary>
		internal static void ShowInForm<T>(Func<T> create, Action<T> check, bool shown = true) where T : Control
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try
				{
					using (var form = new Form { Size = new Size(500, 400) })
					{
						T control = create();
						form.Controls.Add(control);
						if (shown)
						{
							form.Show();
							Application.DoEvents();
							Assert.True(control.Visible);
						}
						check(control);
						if (shown)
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

		[Fact]
		public void NumericTextBoxesRefuseKeysOutsideTheirCharacterSet()
		{
			var numeric = new NumericBox();
			var signed = new SignedNumericBox();
			foreach (char key in "0729.")
			{
				Assert.False(numeric.Refuses(key));
				Assert.False(signed.Refuses(key));
			}
			foreach (char key in "a,+ e")
			{
				Assert.True(numeric.Refuses(key));
				Assert.True(signed.Refuses(key));
			}
			Assert.True(numeric.Refuses('-'));
			Assert.False(signed.Refuses('-'));
		}

		[Fact]
		public void StatusDecoratorShowsMessageOnControlAndChildrenAndBlankMessageClearsIt()
		{
			var panel = new Panel();
			var child = new Label();
			panel.Controls.Add(child);
			var decorator = new ZentevikStatusDecorator(panel) { StatusMessage = "Value out of range" };
			var toolTip = (ToolTip)typeof(ZentevikStatusDecorator).GetField("_toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(decorator);

			Assert.Equal("Value out of range", toolTip.GetToolTip(panel));
			Assert.Equal("Value out of range", toolTip.GetToolTip(child));

			decorator.StatusMessage = "  ";
			Assert.Equal("", toolTip.GetToolTip(panel));
			Assert.Equal("", toolTip.GetToolTip(child));
		}

		[Fact]
		public void WidgetBorderColourFollowsWidgetStatus()
		{
			ShowInForm(() => new ZentevikCheckBox { LabelText = "Enabled", Size = new Size(120, 30) }, checkBox =>
			{
				void AssertBorder(BorderStatus status, Color expected)
				{
					checkBox.WidgetStatus = status;
					using (var bitmap = new Bitmap(checkBox.Width, checkBox.Height))
					{
						checkBox.DrawToBitmap(bitmap, new Rectangle(Point.Empty, checkBox.Size));
						Assert.Equal(expected.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
						Assert.Equal(expected.ToArgb(), bitmap.GetPixel(checkBox.Width - 1, checkBox.Height / 2).ToArgb());
					}
				}

				AssertBorder(BorderStatus.Error, ColorScheme.GeneralColors.StatusBorderError);
				AssertBorder(BorderStatus.Invalid, ColorScheme.GeneralColors.StatusBorderError);
				AssertBorder(BorderStatus.UnconfirmedError, ColorScheme.GeneralColors.StatusBorderError);
				AssertBorder(BorderStatus.Warning, ColorScheme.GeneralColors.StatusBorderWarning);
				AssertBorder(BorderStatus.Unknown, ColorScheme.GeneralColors.StatusBorderWarning);
				AssertBorder(BorderStatus.Busy, ColorScheme.GeneralColors.StatusBorderBusy);
				AssertBorder(BorderStatus.Normal, ColorScheme.GeneralColors.StatusBorderNoBorder);
			});
		}

		[Fact]
		public void TextBoxShownInFormPaintsThroughTheUser32StandIn()
		{
			ShowInForm(() => new ZentevikTextBox { Text = "12.5" }, textBox =>
			{
				textBox.WidgetStatus = BorderStatus.Error;
				textBox.Refresh();
				IntPtr dc = ZentevikTextBox.GetWindowDC(textBox.Handle);
				Assert.NotEqual(IntPtr.Zero, dc);
				Assert.Equal(1, ZentevikTextBox.ReleaseDC(textBox.Handle, dc));
				Assert.Equal("12.5", textBox.Text);
			});
		}

		[Fact]
		public void EmergencyControlShowsTheFirstIntervalAndLockItIsGiven()
		{
			ShowInForm(() => new ZentevikDali202Control(), control =>
			{
				control.FunctionTestInterval = 0;
				control.ConfiguringAllowed = false;

				Assert.Equal(0, control.FunctionTestInterval);
				Assert.False(control.Controls.Find("tlpMain", true)[0].Enabled);
			});
		}

		[Fact]
		public void DtlLockControlIsLockedFromTheStartWhileEnablingIsNotAllowed()
		{
			ShowInForm(() => new ZentevikDtlLockControl(), control =>
			{
				control.EnablingAllowed = false;
				Assert.False(control.Controls.Find("enableCheckBoxDtlLock", true)[0].Enabled);
			});
		}

		[Fact]
		public void DtlLockControlShownInFormFollowsFeatureEnabledAndEnablingAllowed()
		{
			ShowInForm(() => new ZentevikDtlLockControl(), control =>
			{
				var checkBox = (ZentevikCheckBox)control.Controls.Find("enableCheckBoxDtlLock", true)[0];
				int raised = 0;
				control.FeatureEnabledChanged += (s, e) => raised++;

				control.FeatureEnabled = true;
				Assert.True(checkBox.Checked);
				Assert.True(control.FeatureEnabled);
				Assert.Equal(1, raised);
				control.FeatureEnabled = true;
				Assert.Equal(1, raised);

				control.EnablingAllowed = true;
				Assert.True(checkBox.Enabled);
				control.EnablingAllowed = false;
				Assert.False(checkBox.Enabled);
				Assert.True(control.FeatureEnabled);
			});
		}

		[Fact]
		public void FontAssignedToAWidgetStaysUsable()
		{
			using (var font = new Font(FontFamily.GenericSansSerif, 9))
			{
				new ZentevikCheckBox().Font = font;
				new ZentevikComboBox().Font = font;
				new ZentevikGroupBox().Font = font;
				Assert.True(font.GetHeight() > 0);
			}
		}

		[Fact]
		public void TextBoxShownInFormDrawsItsTextWithTheFontChosenAfterwards()
		{
			ShowInForm(() => new ZentevikTextBox { Text = "WWWW", Size = new Size(200, 30) }, textBox =>
			{
				int regularWidth = textBox.GetPositionFromCharIndex(3).X;
				textBox.PredefinedFont = ZentevikTextBox.AllowedFonts.Font12Bold;
				Assert.True(textBox.GetPositionFromCharIndex(3).X > regularWidth);
			});
		}

		[Fact]
		public void CheckBoxCellWithoutAValuePaintsAndAClickChecksIt()
		{
			ShowInForm(() => new ZentevikDataGridView { Size = new Size(300, 120) }, grid =>
			{
				grid.Columns.Add(new ZentevikDataGridViewCheckBoxColumn());
				grid.Rows.Add();
				DataGridViewCell cell = grid[0, 0];
				Assert.Null(cell.Value);
				using (var bitmap = new Bitmap(grid.Width, grid.Height))
					grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));

				typeof(DataGridViewCell).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cell, new object[] { new DataGridViewCellEventArgs(0, 0) });
				Assert.Equal(true, cell.Value);
			});
		}

		[Fact]
		public void SliderValueBoxLetsBackspaceThrough()
		{
			var slider = new ZentevikSlider();
			var box = (TextBox)typeof(ZentevikSlider).GetField("txtValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(slider);
			var e = new KeyPressEventArgs('\b');
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { e });
			Assert.False(e.Handled);
		}

		[Fact]
		public void TrackBarClickedInTheMiddleOfTheBarTakesTheMiddleValue()
		{
			var trackBar = new ClickableTrackBar { Size = new Size(120, 40), Maximum = 100 };
			trackBar.ClickAt(60, 15);
			Assert.Equal(50, trackBar.Value);
		}

		[Fact]
		public void VerticalTabControlKeepsTheActivePageWhenAnotherIsRemoved()
		{
			ShowInForm(() => new ZentevikVerticalTabControl(), tabs =>
			{
				var first = new ZentevikVerticalTabControl.Page { ShortName = "A", Control = new Label() };
				var second = new ZentevikVerticalTabControl.Page { ShortName = "B", Control = new Label() };
				var third = new ZentevikVerticalTabControl.Page { ShortName = "C", Control = new Label() };
				tabs.Pages.Add(first);
				tabs.Pages.Add(second);
				tabs.Pages.Add(third);
				tabs.ActivePage = second;

				tabs.Pages.Remove(third);
				Assert.Same(second, tabs.ActivePage);
				Assert.False(second.Control.IsDisposed);

				tabs.Pages.Remove(first);
				tabs.Pages.Remove(second);
				Assert.Null(tabs.ActivePage);
			});
		}

		[Fact]
		public void TxPowerSetBackAfterASliderDragMovesTheSliderBack()
		{
			ShowInForm(() => new ZentevikTxPowerControl { TxPowerMin = 0, TxPowerMax = 20, TxPower = 5 }, control =>
			{
				var slider = (ZentevikSlider)typeof(ZentevikTxPowerControl).GetField("slrTxPower", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
				slider.Value = 9;
				Assert.Equal(9, control.TxPower);

				control.TxPower = 5;
				Assert.Equal(5, slider.Value);
			}, shown: false);
		}

		[Fact]
		public void Dali102MCPowerOnLevelReadsBackTheLevelOrNotApplicableItWasGiven()
		{
			ShowInForm(() => new ZentevikDali102MCControl(3), control =>
			{
				control.PowerOnLevel = 50;
				Assert.Equal(50, control.PowerOnLevel);
				control.PowerOnLevel = SpecialConstants.Dali103LogicalLevel.NotApplicable;
				Assert.Equal(SpecialConstants.Dali103LogicalLevel.NotApplicable, control.PowerOnLevel);
			}, shown: false);
		}

		[Fact]
		public void Dali207MC4CControlReportsTheSecondChannelsFastFadeTimeStatus()
		{
			ShowInForm(() => new ZentevikDali207MC4CControl(1), control =>
			{
				control.FastFadeTimeStatus2 = BorderStatus.Invalid;
				Assert.NotEqual(IntPtr.Zero, control.Handle);
				Assert.Equal(BorderStatus.Invalid, control.FastFadeTimeStatus2);
			}, shown: false);
		}

		[Fact]
		public void ActiLumeProlongTimerSetBackAfterTheUserPickedAnotherTakesTheValueSet()
		{
			ShowInForm(() => new ZentevikActiLumeModeControl(true), control =>
			{
				control.SetProlongTimerValues(new System.Collections.Generic.Dictionary<int, string> { { 5, "5" }, { 10, "10" } });
				control.ProlongTimer = 5;
				var combo = (ZentevikComboBox)typeof(ZentevikActiLumeModeControl).GetField("cboProlongTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
				combo.SelectedIndex = 1;

				control.ProlongTimer = 5;
				Assert.Equal(5, control.ProlongTimer);
			}, shown: false);
		}

		[Fact]
		public void ActiLumeWiredGroupLinkingOptionsGivenFirstCanBePicked()
		{
			ShowInForm(() => new ZentevikActiLumeWiredModeControl(true, new System.Collections.Generic.List<string> { "2" }), control =>
			{
				control.SetGroupBasedLinkingOptions(new System.Collections.Generic.Dictionary<int, string> { { 1, "One" }, { 2, "Two" } });
				control.SetGroupBasedLinkingValue(0, 2);
				Assert.Equal(2, control.GetGroupBasedLinkingValue(0));
			}, shown: false);
		}

		[Fact]
		public void CloGraphMadeWithoutArgumentsDrawsTheCloValuesSet()
		{
			ShowInForm(() => new ZentevikCloGraphControl(), graph =>
			{
				graph.CloValues = new System.Collections.Generic.List<PointF> { new PointF(0, 80), new PointF(20000, 90) };
				var drawn = (GraphControl)graph.Controls.Find("graphPanel", false)[0].Controls[0];
				Assert.Equal(3, drawn.GraphPoints.Count);
			});
		}

		[Fact]
		public void CloLiteWithoutEnabledHidesTheCheckboxRowAndKeepsTheHoursRow()
		{
			ShowInForm(() => new ZentevikCloLiteControl(), control =>
			{
				control.ShowEnabled = false;
				var table = (TableLayoutPanel)control.Controls.Find("tableLayoutPanel1", false)[0];
				int[] rows = table.GetRowHeights();
				Assert.Equal(0, rows[table.GetRow(control.Controls.Find("enabledCheckBox", true)[0])]);
				Assert.NotEqual(0, rows[table.GetRow(control.Controls.Find("maximumWorkingHoursSlider", true)[0])]);
			});
		}
	}
}
