/*
 * Exposes the scene 0 to 2 text boxes, their border status and the status messages of their
 * decorators, plus one status message for the scenes as a group, as properties of this control.
 * Every accessor first calls EnsureNotDisposed, and each setter that changes something hands the
 * assignment to ExecuteAction with this control instead of writing the widget directly.
 */
using System.Windows.Forms;

using Utility;
using static Utility.Threading;

namespace LordeMex.Features
{
	public partial class ZentevikDali209Control : UserControl
	{
		public string ScenesStatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorScenes.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();

				// The check is against the cached field, not the decorator, so setting the same
				// message twice skips the second call even if the decorator's message was changed
				// elsewhere in between.
				if (_sceneStatusMessage == value)
				{
					return;
				}

				// The cache is updated on the calling thread before ExecuteAction is called, so a
				// second set with the same value is already filtered out by the check above.
				_sceneStatusMessage = value;

				ExecuteAction(() => _decoratorScenes.StatusMessage = value, this);
			}
		}

		public string Scene0
		{
			get
			{
				EnsureNotDisposed();
				return scene0Textbox.Text;
			}
			set
			{
				EnsureNotDisposed();

				// Setting text the box already holds returns without calling ExecuteAction.
				if (scene0Textbox.Text == value)
				{
					return;
				}

				// The lambda captures value, so the value assigned on the UI thread is
				// the one passed in.
				ExecuteAction(() => scene0Textbox.Text = value, this);
			}
		}

		public BorderStatus Scene0Status
		{
			get
			{
				EnsureNotDisposed();
				return scene0Textbox.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();

				// Unlike the text and message setters, the border status is passed to
				// ExecuteAction on every set, with no equality check.
				ExecuteAction(() => scene0Textbox.WidgetStatus = value, this);
			}
		}

		public string Scene0StatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorScene0.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();

				if (_scene0StatusMessage == value)
				{
					return;
				}

				_scene0StatusMessage = value;

				ExecuteAction(() => _decoratorScene0.StatusMessage = value, this);
			}
		}

		public string Scene1
		{
			get
			{
				EnsureNotDisposed();
				return scene1Textbox.Text;
			}
			set
			{
				EnsureNotDisposed();

				if (scene1Textbox.Text == value)
				{
					return;
				}

				ExecuteAction(() => scene1Textbox.Text = value, this);
			}
		}

		public BorderStatus Scene1Status
		{
			get
			{
				EnsureNotDisposed();
				return scene1Textbox.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();

				ExecuteAction(() => scene1Textbox.WidgetStatus = value, this);
			}
		}

		public string Scene1StatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorScene1.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();

				if (_scene1StatusMessage == value)
				{
					return;
				}

				_scene1StatusMessage = value;

				ExecuteAction(() => _decoratorScene1.StatusMessage = value, this);
			}
		}

		public string Scene2
		{
			get
			{
				EnsureNotDisposed();
				return scene2Textbox.Text;
			}
			set
			{
				EnsureNotDisposed();

				if (scene2Textbox.Text == value)
				{
					return;
				}

				ExecuteAction(() => scene2Textbox.Text = value, this);
			}
		}

		public BorderStatus Scene2Status
		{
			get
			{
				EnsureNotDisposed();
				return scene2Textbox.WidgetStatus;
			}
			set
			{
				EnsureNotDisposed();

				ExecuteAction(() => scene2Textbox.WidgetStatus = value, this);
			}
		}

		public string Scene2StatusMessage
		{
			get
			{
				EnsureNotDisposed();
				return _decoratorScene2.StatusMessage;
			}
			set
			{
				EnsureNotDisposed();

				// The same cache rule as ScenesStatusMessage applies: the comparison uses
				// _scene2StatusMessage, not the value the getter returns.
				if (_scene2StatusMessage == value)
				{
					return;
				}

				_scene2StatusMessage = value;

				ExecuteAction(() => _decoratorScene2.StatusMessage = value, this);
			}
		}
	}
}
