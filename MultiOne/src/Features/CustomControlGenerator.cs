/*
 * Builds WinForms editing controls from a ControlContentFormat and keeps them in step with a
 * FeatureViewModel in both directions. Each content item becomes a control through
 * ConvertToControl, and SetHooksAndProperties then wires it: user edits are written back to the
 * item, and a refresh closure is queued in _viewModelValuesReplacedActions. GenerateCustomControls
 * lays the controls out in rows of a TableLayoutPanel, and group boxes get their own nested panel
 * through AddSubItems. After HookEvents, every ViewModelReplaced or PropertyChanged event reruns
 * all queued closures. UnhookEvents detaches the view model, drops the closures and disposes the
 * status decorators, so the controls stop refreshing until they are generated again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using MultiOne.Features.View;
using LordeMex;
using Utility;

namespace MultiOne.Features
{
    /// <summary>
    /// Holds two lists of per-control state, the refresh closures and the status decorators, which
    /// are shared by every GenerateCustomControls call on one instance until UnhookEvents clears
    /// them.
    /// </summary>
    internal class CustomControlGenerator
    {
        #region constants
        /// <summary>
        /// Height in pixels of one absolute row, used when the caller gives no row height; a group
        /// box also scales it by its number of sub-items.
        /// </summary>
        private const float DEFAULT_ROW_HEIGHT = 27.0f;
        /// <summary>
        /// Column indexes of the three-column layout: caption label, editing control, unit label.
        /// </summary>
        private const int FIRST_COLUMN = 0;
        private const int SECOND_COLUMN = 1;
        private const int THIRD_COLUMN = 2;
        #endregion

        #region public methods
        /// <summary>
        /// Lays out the rows using the default height of 27 pixels per row.
        /// </summary>
        internal void GenerateCustomControls(TableLayoutPanel destinationPanel, ControlContentFormat format)
        {
            GenerateCustomControls(destinationPanel, format, DEFAULT_ROW_HEIGHT);
        }

        /// <summary>
        /// Each item adds one row, inserted just before the panel's last row style so that this
        /// last row stays at the bottom. The panel must already have at least one row style,
        /// because the index is RowStyles.Count - 1. Items with no matching control type are
        /// skipped without adding a row.
        /// </summary>
        internal void GenerateCustomControls(TableLayoutPanel destinationPanel, ControlContentFormat format, float addedRowHeight)
        {
            foreach (var cci in format.Items)
            {
                var control = ConvertToControl(cci);

                // If no controls required
                if (control == null)
                {
                    continue;
                }

                SetHooksAndProperties(control, cci);

                // Create RowStyle for the control
                var insertAtIndex = destinationPanel.RowStyles.Count - 1;
                // A group box needs one row for its own caption plus one per sub-item: with 3
                // sub-items and 27 pixels this gives 27 + 3 * 27 = 108.
                var rowHeight = control.GetType() == typeof(ZentevikGroupBox) ? addedRowHeight + cci.Items.Count * addedRowHeight : addedRowHeight;
                destinationPanel.RowStyles.Insert(insertAtIndex, new RowStyle(SizeType.Absolute, rowHeight));

                // The checks compare exact types, so a subclass of these controls falls through to
                // the label, control and unit layout at the end of the loop.
                if (control.GetType() == typeof(ZentevikGroupBox))
                {
                    // The sub-items are built in a nested panel inside the group box, and their
                    // rows do not touch the outer panel's row styles.
                    AddSubItems(ref control, cci.Items, addedRowHeight);

                    destinationPanel.Controls.Add(control, FIRST_COLUMN, insertAtIndex);
                    destinationPanel.SetColumnSpan(control, 2);
                    continue;
                }

                // The check box carries its own caption through LabelText, so no separate label
                // column is added and it spans the first two columns.
                if (control.GetType() == typeof(ZentevikCheckBox))
                {
                    destinationPanel.Controls.Add(control, FIRST_COLUMN, insertAtIndex);
                    destinationPanel.SetColumnSpan(control, 2); // checkbox in case when config param doesn't have title
                    continue;
                }

                // Combined controls and nested table panels have their caption built in, so they
                // span all three columns.
                if (control.GetType() == typeof(ZentevikCombinedControl))
                {
                    destinationPanel.Controls.Add(control, FIRST_COLUMN, insertAtIndex);
                    destinationPanel.SetColumnSpan(control, 3); // combined control in case when dynadimmer
                    continue;
                }

                if (control.GetType() == typeof(TableLayoutPanel))
                {
                    destinationPanel.Controls.Add(control, FIRST_COLUMN, insertAtIndex);
                    destinationPanel.SetColumnSpan(control, 3); // table layout in case when briretec min at startup calibrate
                    continue;
                }

                // setting content of the columns
                destinationPanel.Controls.Add(new ZentevikLabel { Text = cci.LabelContent, Dock = DockStyle.Fill }, FIRST_COLUMN, insertAtIndex);
                // Default layout: a caption label from LabelContent in column 0 and the control in
                // column 1. The caption is set once and is not refreshed later.
                destinationPanel.Controls.Add(control, SECOND_COLUMN, insertAtIndex);

                // adding unit label
                if (!string.IsNullOrWhiteSpace(cci.Unit()))
                {
                    // A unit column is added only when Unit() gives text at build time; an item
                    // whose unit is blank at first never gets this label.
                    var unitLabel = new ZentevikLabel { Text = cci.Unit(), Dock = DockStyle.Fill };
                    // Unit() is called again on every view-model refresh, so the unit text follows
                    // the current view model.
                    _viewModelValuesReplacedActions.Add(() => { Threading.ExecuteAction(() => unitLabel.Text = cci.Unit(), unitLabel); });
                    destinationPanel.Controls.Add(unitLabel, THIRD_COLUMN, insertAtIndex);
                }
            }
        }

        /// <summary>
        /// Both events go to the same handler, so any single property change reruns the refresh
        /// closure of every generated control.
        /// </summary>
        internal void HookEvents(FeatureViewModel viewModel)
        {
            viewModel.ViewModelReplaced += ViewModelValuesReplaced;
            viewModel.PropertyChanged += ViewModelValuesReplaced;
        }

        /// <summary>
        /// Call this before the controls are thrown away or regenerated; otherwise the view model
        /// keeps calling closures that hold the old controls.
        /// </summary>
        internal void UnhookEvents(FeatureViewModel viewModel)
        {
            viewModel.ViewModelReplaced -= ViewModelValuesReplaced;
            viewModel.PropertyChanged -= ViewModelValuesReplaced;

            // After clearing, the controls generated so far no longer follow the view model, and
            // their user-edit handlers stay attached until each control is disposed.
            _viewModelValuesReplacedActions.Clear();

            foreach (var statusDecorator in _statusDecorators)
            {
                statusDecorator.Dispose();
            }

            _statusDecorators.Clear();
        }

        #endregion

        #region private fields
        /// <summary>
        /// One decorator per text box, numeric up-down or check box, created in
        /// SetHooksAndProperties and disposed only in UnhookEvents.
        /// </summary>
        private readonly List<ZentevikStatusDecorator> _statusDecorators = new List<ZentevikStatusDecorator>();
        /// <summary>
        /// Refresh closures added by SetHooksAndProperties and by the unit labels, in creation
        /// order; they are run in that order on each view-model event.
        /// </summary>
        private readonly List<Action> _viewModelValuesReplacedActions = new List<Action>();
        #endregion

        #region internal event handlers

        /// <summary>
        /// The event sender and arguments are ignored: every control is refreshed whatever changed.
        /// </summary>
        private void ViewModelValuesReplaced(object sender, EventArgs eventArgs)
        {
            foreach (var action in _viewModelValuesReplacedActions)
            {
                action();
            }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Wires one control to its content item in two directions: a refresh closure pulls values
        /// from the item, and an event handler pushes user input back through SetValue. The
        /// control's type decides which generic ControlContentItem the item is cast to, so the
        /// item's type argument must match (string, int or bool), or the cast throws. Each event
        /// subscription is removed again by a Disposed handler that also unsubscribes itself.
        /// </summary>
        private void SetHooksAndProperties(Control control, ControlContentItem contentItem)
        {
            // The three text box types share one path; the closures below cast them all to
            // ZentevikTextBox.
            if (control.GetType() == typeof(ZentevikTextBox) || control.GetType() == typeof(ZentevikNumericTextbox) || control.GetType() == typeof(ZentevikNumericWithSpecialCharacterTextbox))
            {
                // The decorator starts with the item's current status message and is updated on
                // each refresh.
                var newDecorator = new ZentevikStatusDecorator(control) { StatusMessage = ((ControlContentItem<string>)contentItem).GetParameter().StatusMessage };
                _statusDecorators.Add(newDecorator);

                // Each property is set through its own Threading.ExecuteAction call, passing the
                // control that is being changed.
                void TextBoxUpdateContent()
                {
                    var typedControl = (ZentevikTextBox) control;

                    if (control.GetType() == typeof(ZentevikNumericTextbox) || control.GetType() == typeof(ZentevikNumericWithSpecialCharacterTextbox))
                    {
                        // The length limit is the digit count of the item's maximum value: a
                        // MaxValue of 65535 gives MaxLength 5.
                        Threading.ExecuteAction(() => typedControl.MaxLength = ((ControlContentItem<string>)contentItem).MaxValue.ToString().Length, control); // maxlangth set on boundry values default is int.maxvalue
                    }

                    Threading.ExecuteAction(() => control.Text = ((ControlContentItem<string>)contentItem).GetValue(), control);
                    Threading.ExecuteAction(() => newDecorator.StatusMessage = ((ControlContentItem<string>)contentItem).GetParameter().StatusMessage, control);
                    Threading.ExecuteAction(() => typedControl.WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<string>)contentItem).GetParameter().Status), control);
                    Threading.ExecuteAction(() => control.Enabled = ((ControlContentItem<string>)contentItem).GetEnabledStatus(), control);
                }

                // Writes back on Validating, so the item gets the typed text when the control is
                // validated, not on every keystroke.
                void TextBoxChanged(object s, CancelEventArgs e)
                {
                    ((ControlContentItem<string>)contentItem).SetValue(control.Text);
                }

                _viewModelValuesReplacedActions.Add(TextBoxUpdateContent);
                control.Validating += TextBoxChanged;

                // The handler is declared as null first so that the lambda can refer to itself and
                // unsubscribe on disposal.
                EventHandler disposeHandler = null;
                disposeHandler = (sender, args) =>
                {
                    control.Disposed -= disposeHandler;
                    control.Validating -= TextBoxChanged;
                };
                control.Disposed += disposeHandler;
            }
            else if (control.GetType() == typeof(ZentevikNumericUpDown))
            {
                // Same pattern as the text boxes, for int items, with the write-back on
                // ValueChanged.
                var newDecorator = new ZentevikStatusDecorator(control) { StatusMessage = ((ControlContentItem<int>)contentItem).GetParameter().StatusMessage };
                _statusDecorators.Add(newDecorator);

                var typedControl = (ZentevikNumericUpDown) control;

                // Reads the current limits first, so that they can be put back after the new value
                // is assigned.
                void IntUpdateContent()
                {
                    var min = typedControl.Minimum;
                    var max = typedControl.Maximum;
                    var newVal = ((ControlContentItem<int>)contentItem).GetValue();

                    // A NumericUpDown rejects a Value outside Minimum..Maximum, so the bound the
                    // new value exceeds is widened first: with limits 0..100 and a new value 150,
                    // Maximum becomes 150 before the assignment.
                    if (newVal < min)
                    {
                        Threading.ExecuteAction(() => typedControl.Minimum = newVal, control);
                    }
                    else if (newVal > max)
                    {
                        Threading.ExecuteAction(() => typedControl.Maximum = newVal, control);
                    }

                    Threading.ExecuteAction(() => typedControl.Value = newVal, control);

                    // The limits read at the start are then assigned back.
                    Threading.ExecuteAction(() => typedControl.Minimum = min, control);
                    Threading.ExecuteAction(() => typedControl.Maximum = max, control);

                    Threading.ExecuteAction(() => newDecorator.StatusMessage = ((ControlContentItem<int>)contentItem).GetParameter().StatusMessage, control);
                    Threading.ExecuteAction(() => typedControl.WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<int>)contentItem).GetParameter().Status), control);
                    Threading.ExecuteAction(() => control.Enabled = ((ControlContentItem<int>)contentItem).GetEnabledStatus(), control);
                }

                // Fires for every value change, including the ones made by IntUpdateContent, and
                // writes the value back to the item as an int.
                void IntChanged(object sender, EventArgs args)
                {
                    ((ControlContentItem<int>)contentItem).SetValue(Convert.ToInt32(typedControl.Value));
                }

                // If the user clears the text of the up-down, the current Value is shown again
                // when it is validated, formatted with the invariant culture.
                void UpdateText()
                {
                    if (string.IsNullOrEmpty(typedControl.Text))
                    {
                        typedControl.Text = typedControl.Value.ToString(CultureInfo.InvariantCulture);
                    }
                }

                _viewModelValuesReplacedActions.Add(IntUpdateContent);
                typedControl.ValueChanged += IntChanged;

                // Validating only restores the display text; the item itself is updated through
                // ValueChanged.
                void ValidateHandler(object sender, CancelEventArgs args)
                {
                    Threading.ExecuteAction(() => UpdateText(), control);
                }

                typedControl.Validating += ValidateHandler;

                // Removes both subscriptions when the control is disposed, so that the handlers do
                // not keep the content item reachable through the control's events.
                EventHandler disposeHandler = null;
                disposeHandler = (sender, args) =>
                {
                    typedControl.Disposed -= disposeHandler;
                    typedControl.ValueChanged -= IntChanged;
                    typedControl.Validating -= ValidateHandler;
                };
                typedControl.Disposed += disposeHandler;
            }
            else if (control.GetType() == typeof(ZentevikCheckBox))
            {
                // Bool items: the check box's own CheckChangedEvent writes the state back to the
                // item.
                var newDecorator = new ZentevikStatusDecorator(control) { StatusMessage = ((ControlContentItem<bool>)contentItem).GetParameter().StatusMessage };
                _statusDecorators.Add(newDecorator);

                var typedControl = (ZentevikCheckBox) control;

                // Refreshes the checked state, the status message, the border status and the
                // enabled state from the item.
                void BoolUpdateContent()
                {
                    Threading.ExecuteAction(() => typedControl.Checked = ((ControlContentItem<bool>)contentItem).GetValue(), control);
                    Threading.ExecuteAction(() => newDecorator.StatusMessage = ((ControlContentItem<bool>)contentItem).GetParameter().StatusMessage, control);
                    Threading.ExecuteAction(() => typedControl.WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<bool>)contentItem).GetParameter().Status), control);
                    Threading.ExecuteAction(() => control.Enabled = ((ControlContentItem<bool>)contentItem).GetEnabledStatus(), control);
                }

                void BoolChanged(object sender, EventArgs args)
                {
                    ((ControlContentItem<bool>)contentItem).SetValue(typedControl.Checked);
                }
                _viewModelValuesReplacedActions.Add(BoolUpdateContent);
                // CheckChangedEvent is the check box's own event, unhooked again in the Disposed
                // handler below.
                typedControl.CheckChangedEvent += BoolChanged;

                EventHandler disposeHandler = null;
                disposeHandler = (sender, args) =>
                {
                    typedControl.Disposed -= disposeHandler;
                    typedControl.CheckChangedEvent -= BoolChanged;
                };
                typedControl.Disposed += disposeHandler;

            }
            else if (control.GetType() == typeof(ZentevikLabel))
            {
                // Labels are read-only: they get a refresh closure but no write-back handler and
                // no status decorator.
                var typedControl = (ZentevikLabel)control;

                void TextBoxUpdateContent()
                {
                    Threading.ExecuteAction(() => typedControl.Text = ((ControlContentItem<string>)contentItem).GetValue(), control);
                    Threading.ExecuteAction(() => control.Enabled = ((ControlContentItem<string>)contentItem).GetEnabledStatus(), control);
                }

                _viewModelValuesReplacedActions.Add(TextBoxUpdateContent);
            }
        }

        /// <summary>
        /// Builds a nested panel of sub-items inside a group box, one absolute row per sub-item,
        /// laid out the same way as the outer rows. If the list is empty the group box stays empty.
        /// </summary>
        private void AddSubItems(ref Control parentControl, IReadOnlyCollection<ControlContentItem> subItems, float addedRowHeight)
        {
            if (!subItems.Any())
            {
                return;
            }

            // One row will only contain at most 3 subitems, or 1 if they are all checkbox
            var columnCount = subItems.All(s => s.ControlType == typeof(CheckBox)) ? 1 : 3;

            // The panel sizes itself to its contents, and each of its columns is auto-sized.
            var panel = new TableLayoutPanel {AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink};
            for (var i = 0; i < columnCount; i++)
            {
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            }

            // This 100 percent row stays last; the sub-item rows are inserted before it, just as
            // in the outer panel.
            panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));

            try
            {
                // The group box caption takes the top of the box, so the panel starts 15 pixels
                // down; Dock = Fill then sets its final bounds.
                panel.Location = new Point(3, 15);
                panel.Dock = DockStyle.Fill;

                // Sub-items are wired through SetHooksAndProperties, so they take part in the same
                // refresh and write-back as top-level items.
                foreach (var cci in subItems)
                {
                    var control = ConvertToControl(cci);

                    if (control == null)
                    {
                        continue;
                    }

                    SetHooksAndProperties(control, cci);

                    var insertAtIndex = panel.RowStyles.Count - 1;
                    panel.RowStyles.Insert(insertAtIndex, new RowStyle(SizeType.Absolute, addedRowHeight));

                    // In an all-check-box panel there is a single column, so the span is 1; in the
                    // three-column case a check box spans all three.
                    if (control.GetType() == typeof(ZentevikCheckBox))
                    {
                        panel.Controls.Add(control, FIRST_COLUMN, insertAtIndex);
                        panel.SetColumnSpan(control, columnCount);
                        continue;
                    }

                    // Non-check-box sub-items get a caption in column 0, the control in column 1
                    // and an optional unit in column 2.
                    panel.Controls.Add(new ZentevikLabel { Text = cci.LabelContent, Dock = DockStyle.Fill }, FIRST_COLUMN, insertAtIndex);
                    panel.Controls.Add(control, SECOND_COLUMN, insertAtIndex);

                        // adding unit label
                    if (!string.IsNullOrWhiteSpace(cci.Unit()))
                    {
                        var unitLabel = new ZentevikLabel { Text = cci.Unit(), Dock = DockStyle.Fill };
                        _viewModelValuesReplacedActions.Add(() => { Threading.ExecuteAction(() => unitLabel.Text = cci.Unit(), unitLabel); });
                        panel.Controls.Add(unitLabel, THIRD_COLUMN, insertAtIndex);
                    }
                }

                // The panel is attached only after all rows are built.
                parentControl.Controls.Add(panel);
            }
            catch (Exception)
            {
                // If any step throws, the panel is disposed and never attached, and the group box
                // keeps only its caption.
                panel.Dispose();
            }
        }

        /// <summary>
        /// Chooses the control from the item's ControlType and fills it with the item's current
        /// value, status, name and enabled state. Returns null for any type not handled here, and
        /// for a combined or table item with no children; callers then skip the item. Names use a
        /// type prefix plus the parameter name, such as "tb" or "nud".
        /// </summary>
        private Control ConvertToControl(ControlContentItem contentItem)
        {
            Control container;

            // Numeric text boxes match on their own types, while the plain text box matches on the
            // WinForms TextBox type.
            if (contentItem.ControlType == typeof(ZentevikNumericTextbox))
            {
                var control = new ZentevikNumericTextbox
                {
                    Dock = DockStyle.Fill,
                    BorderStyle = BorderStyle.FixedSingle,
                    Font = new Font("Verdana", 8f),
                    MaxLength = contentItem.MaxValue,
                    Text = ((ControlContentItem<string>)contentItem).GetValue(),
                    WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<string>)contentItem).GetParameter().Status),
                    Name = "tb" + ((ControlContentItem<string>)contentItem).GetParameter().Name,
                    Enabled = ((ControlContentItem<string>)contentItem).GetEnabledStatus()
                };

                container = control;
            }
            else if (contentItem.ControlType == typeof(ZentevikNumericWithSpecialCharacterTextbox))
            {
                var control = new ZentevikNumericWithSpecialCharacterTextbox
                {
                    Dock = DockStyle.Fill,
                    BorderStyle = BorderStyle.FixedSingle,
                    Font = new Font("Verdana", 8f),
                    MaxLength = contentItem.MaxValue,
                    Text = ((ControlContentItem<string>)contentItem).GetValue(),
                    WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<string>)contentItem).GetParameter().Status),
                    Name = "tb" + ((ControlContentItem<string>)contentItem).GetParameter().Name,
                    Enabled = ((ControlContentItem<string>)contentItem).GetEnabledStatus()
                };

                container = control;
            }

            else if (contentItem.ControlType == typeof(TextBox))
            {
                var control = new ZentevikTextBox
                {
                    Dock = DockStyle.Fill,
                    BorderStyle = BorderStyle.FixedSingle,
                    Font = new Font("Verdana", 8f),
                    MaxLength = contentItem.MaxValue,
                    Text = ((ControlContentItem<string>)contentItem).GetValue(),
                    WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<string>)contentItem).GetParameter().Status),
                    Name = "tb" + ((ControlContentItem<string>)contentItem).GetParameter().Name,
                    Enabled = ((ControlContentItem<string>)contentItem).GetEnabledStatus()
                };

                container = control;
            }
            else if (contentItem.ControlType == typeof(NumericUpDown))
            {
                var control = new ZentevikNumericUpDown
                {
                    Dock = DockStyle.Fill,
                    Font = new Font("Verdana", 8f),
                    WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<int>)contentItem).GetParameter().Status),
                    Name = "nud" + ((ControlContentItem<int>)contentItem).GetParameter().Name,
                    Enabled = ((ControlContentItem<int>)contentItem).GetEnabledStatus()
                };

                // getting error - value out of bounds -> thrown because this property is set after value property
                control.Maximum = new decimal(int.MaxValue);
                // The order matters: Maximum is raised first, then Value is set, then the limits.
                // Otherwise the default Maximum could reject the value, for example 250 against
                // the default of 100.
                control.Value = ((ControlContentItem<int>)contentItem).GetValue();
                control.Minimum = contentItem.MinValue;
                control.Maximum = contentItem.MaxValue;

                container = control;
            }
            else if (contentItem.ControlType == typeof(CheckBox))
            {
                // The check box shows LabelContent itself, which is why GenerateCustomControls
                // adds no caption label for it.
                var control = new ZentevikCheckBox
                {
                    Dock = DockStyle.Fill,
                    Font = new Font("Verdana", 8f),
                    LabelText = contentItem.LabelContent,
                    Checked = ((ControlContentItem<bool>)contentItem).GetValue(),
                    WidgetStatus = ViewUtility.ParameterStatusToBorderStatus(((ControlContentItem<bool>)contentItem).GetParameter().Status),
                    Name = "cb" + ((ControlContentItem<bool>)contentItem).GetParameter().Name,
                    Enabled = ((ControlContentItem<bool>)contentItem).GetEnabledStatus()
                };

                container = control;
            }
            else if (contentItem.ControlType == typeof(GroupBox))
            {
                // Group boxes have no parameter of their own; their sub-items are added later by
                // AddSubItems.
                var control = new ZentevikGroupBox();
                control.Dock = DockStyle.Fill;
                control.Font = new Font("Verdana", 8f);
                control.FlatStyle = FlatStyle.System;
                control.Text = contentItem.LabelContent;
                // The name is built from the caption in title case with the spaces removed: "dim
                // level settings" gives "tbDimLevelSettings".
                control.Name = "tb" + string.Join(string.Empty, contentItem.LabelContent.Split(' ').Select(s => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(s.ToLower(CultureInfo.InvariantCulture))));

                container = control;
            }
            else if (contentItem.ControlType == typeof(Label))
            {
                var control = new ZentevikLabel
                {
                    Dock = DockStyle.Fill,
                    Font = new Font("Verdana", 8f),
                    Text = ((ControlContentItem<string>)contentItem).GetValue(),
                    Name = "lbl" + ((ControlContentItem<string>)contentItem).GetParameter().Name,
                    Enabled = ((ControlContentItem<string>)contentItem).GetEnabledStatus()
                };

                container = control;
            }
            else if (contentItem.ControlType == typeof(ZentevikCombinedControl)  && contentItem.Items.Any())
            {
                // The first child is the main control and the rest follow it; each child is wired
                // through SetHooksAndProperties, so its own refresh and write-back work as for a
                // top-level item.
                var mainControl = ConvertToControl(contentItem.Items.First());

                if (mainControl != null)
                {
                    SetHooksAndProperties(mainControl, contentItem.Items.First());
                }

                // Children whose type gives no control are left out of the list.
                var otherControls = new List<Control>();
                foreach (var cci in contentItem.Items.Skip(1))
                {
                    var control = ConvertToControl(cci);

                    if (control != null)
                    {
                        SetHooksAndProperties(control, cci);
                        otherControls.Add(control);
                    }
                }

                // The name comes from the first child, which must therefore be a string item.
                var combinedControl = new ZentevikCombinedControl(contentItem.LabelContent, mainControl, otherControls)
                {
                    Dock = DockStyle.Fill,
                    Font = new Font("Verdana", 8f),
                    Name = "cc" + ((ControlContentItem<string>)contentItem.Items.First()).GetParameter().Name
                };

                container = combinedControl;
            }
            else if (contentItem.ControlType == typeof(TableLayoutPanel) && contentItem.Items.Any())
            {
                // Builds a single-row panel: a wide caption label, then the main control, then the
                // other children, one per column.
                var mainControl = ConvertToControl(contentItem.Items.First());

                if (mainControl != null)
                {
                    SetHooksAndProperties(mainControl, contentItem.Items.First());
                }

                var otherControls = new List<Control>();
                foreach (var cci in contentItem.Items.Skip(1))
                {
                    var control = ConvertToControl(cci);

                    if (control != null)
                    {
                        SetHooksAndProperties(control, cci);
                        otherControls.Add(control);
                    }
                }
                // The caption label is created here and is not refreshed later.
                var allControls = new List<Control>();
                allControls.Add(new ZentevikLabel { Text = contentItem.LabelContent, Width = 390 });
                allControls.Add(mainControl);
                allControls.AddRange(otherControls);
                // The column count includes the caption: a caption plus two controls gives 3
                // columns.
                var noOfColumns = allControls.Count;
                var layoutPanel = new TableLayoutPanel
                {
                    Dock = DockStyle.Fill,
                    Font = new Font("Verdana", 8f),
                    Name = "tlp" + ((ControlContentItem<string>)contentItem.Items.First()).GetParameter().Name,
                    ColumnCount = noOfColumns,
                    AutoSize = true,
                    Location = new Point(0, 0),
                    Padding = new Padding(0, 0, 0, 0),
                    Margin = new Padding(0, 0, 0, 0),
                };
                var count = 0;
                layoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                // Column 0 holds the caption and is fixed at 290 pixels; each later column gets
                // its width from its control's exact type.
                layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 290f));
                foreach (var cci in allControls)
                {
                    // Exact type checks: a text box gets 118 pixels, a label 40 pixels, and any
                    // other type, including derived text box types, 80 pixels. For example, a
                    // caption, a text box and a label give columns of 290, 118 and 40.
                    if (count > 0)
                    {
                        if (cci.GetType() == typeof(ZentevikTextBox))
                        {
                            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 118f));
                        }
                        else if (cci.GetType() == typeof(ZentevikLabel))
                        {
                            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40f));
                        }
                        else
                        {
                            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80f));
                        }
                    }
                    // The controls go left to right into row 0, one per column, in list order.
                    layoutPanel.Controls.Add(allControls[count], count, 0);
                    count++;
                }
                container = layoutPanel;
            }
            else
            {
                // Unknown control types, and combined or table items without children, give no
                // control.
                container = null;
            }

            return container;
        }
        #endregion
    }
}
