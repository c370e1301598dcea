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
				string statusMessage = value;

				EnsureNotDisposed();

				// The check compares against the cached field, not the decorator. The cache is
				// updated before the UI-thread update runs, so a repeated value is dropped even if
				// the earlier update has not yet reached the decorator.
				if (_sceneStatusMessage == statusMessage)
				{
					return;
				}

				_sceneStatusMessage = statusMessage;

				ExecuteAction(() => _decoratorScenes.StatusMessage = statusMessage, this);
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
				string final = value;

				EnsureNotDisposed();

				// This compares against the textbox's current text, so setting an equal value
				// dispatches nothing.
				if (scene0Textbox.Text == final)
				{
					return;
				}

				// The lambda captures the local copy, so the value assigned on the UI thread is
				// the one passed in.
				ExecuteAction(() => scene0Textbox.Text = final, this);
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
				BorderStatus status = value;

				EnsureNotDisposed();

				// There is no equality check here, so every assignment dispatches an update, even
				// for an unchanged status.
				ExecuteAction(() => scene0Textbox.WidgetStatus = status, this);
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
				string statusMessage = value;

				EnsureNotDisposed();

				// Uses the same cached-field check as ScenesStatusMessage.
				if (_scene0StatusMessage == statusMessage)
				{
					return;
				}

				_scene0StatusMessage = statusMessage;

				ExecuteAction(() => _decoratorScene0.StatusMessage = statusMessage, this);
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
				string final = value;

				EnsureNotDisposed();

				if (scene1Textbox.Text == final)
				{
					return;
				}

				ExecuteAction(() => scene1Textbox.Text = final, this);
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
				BorderStatus status = value;

				EnsureNotDisposed();

				ExecuteAction(() => scene1Textbox.WidgetStatus = status, this);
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
				string statusMessage = value;

				EnsureNotDisposed();

				if (_scene1StatusMessage == statusMessage)
				{
					return;
				}

				_scene1StatusMessage = statusMessage;

				ExecuteAction(() => _decoratorScene1.StatusMessage = statusMessage, this);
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
				string final = value;

				EnsureNotDisposed();

				if (scene2Textbox.Text == final)
				{
					return;
				}

				ExecuteAction(() => scene2Textbox.Text = final, this);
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
				BorderStatus status = value;

				EnsureNotDisposed();

				ExecuteAction(() => scene2Textbox.WidgetStatus = status, this);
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
				string statusMessage = value;

				EnsureNotDisposed();

				if (_scene2StatusMessage == statusMessage)
				{
					return;
				}

				_scene2StatusMessage = statusMessage;

				ExecuteAction(() => _decoratorScene2.StatusMessage = statusMessage, this);
			}
		}
	}
}
