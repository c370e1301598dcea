namespace LordeMex.Features
{
    using System.Windows.Forms;
	using System;

    public partial class ZentevikDali102DCControl : UserControl
    {
		#region Non-trivial getters and setters

		public BorderStatus ScenesStatus2
		{
			get
			{
				EnsureNotDisposed();
                return grpScenes2.WidgetStatus;
            }

			set
			{
				EnsureNotDisposed();
				if (_sceneStatus2 != value)
				{
					_sceneStatus2 = value;
					Utility.Threading.ExecuteAction(() =>
                        grpScenes2.WidgetStatus = value, this);
				}
			}
		}

		public String ScenesStatusMessage
		{
			get
			{
				EnsureNotDisposed();
                return _decoratorScenes.StatusMessage;
            }

			set
			{
				EnsureNotDisposed();
                if (_sceneStatusMessage != value)
                {
                    _sceneStatusMessage = value;
                    Utility.Threading.ExecuteAction(() =>
                        _decoratorScenes.StatusMessage = value, this);
                }
			}
		}

		public String ScenesStatusMessage2
		{
			get
			{
				EnsureNotDisposed();
                return _decoratorScenes_2.StatusMessage;
            }

			set
			{
				EnsureNotDisposed();
                if (_sceneStatusMessage2 != value)
                {
                    _sceneStatusMessage2 = value;
                    Utility.Threading.ExecuteAction(() =>
                        _decoratorScenes_2.StatusMessage = value, this);
                }
			}
		}

		public Byte Scene0
		{
			get
			{
				EnsureNotDisposed();
                return (Byte)nudScene0.Value;
            }

			set
			{
				EnsureNotDisposed();
				if (_scene0 != value)
				{
					_scene0 = value;
					Utility.Threading.ExecuteAction(() =>
                        nudScene0.Value = value, this);
				}
			}
		}

		public Byte Scene0_2
		{
			get
			{
				EnsureNotDisposed();
                return (Byte)nudScene0_2.Value;
            }

			set
			{
				EnsureNotDisposed();
				if (_scene0_2 != value)
				{
					_scene0_2 = value;
					Utility.Threading.ExecuteAction(() =>
                        nudScene0_2.Value = value, this);
				}
			}
		}

		public Byte Scene1
		{
			get
			{
				EnsureNotDisposed();
                return (Byte)nudScene1.Value;
            }

			set
			{
				EnsureNotDisposed();
				if (_scene1 != value)
				{
					_scene1 = value;
					Utility.Threading.ExecuteAction(() =>
                        nudScene1.Value = value, this);
				}
			}
		}

		public Byte Scene1_2
		{
			get
			{
				EnsureNotDisposed();
                return (Byte)nudScene1_2.Value;
            }

			set
			{
				EnsureNotDisposed();
				if (_scene1_2 != value)
				{
					_scene1_2 = value;
					Utility.Threading.ExecuteAction(() =>
                        nudScene1_2.Value = value, this);
				}
			}
		}

		public Byte Scene2
		{
			get
			{
				EnsureNotDisposed();
                return (Byte)nudScene2.Value;
            }

			set
			{
				EnsureNotDisposed();
				if (_scene2 != value)
				{
					_scene2 = value;
					Utility.Threading.ExecuteAction(() =>
                        nudScene2.Value = value, this);
				}
			}
		}

		public Byte Scene2_2
		{
			get
			{
				EnsureNotDisposed();
                return (Byte)nudScene2_2.Value;
            }

			set
			{
				EnsureNotDisposed();
				if (_scene2_2 != value)
				{
					_scene2_2 = value;
					Utility.Threading.ExecuteAction(() =>
                        nudScene2_2.Value = value, this);
				}
			}
		}

		public Byte Scene3
		{
			get
			{
				EnsureNotDisposed();
                return (Byte)nudScene3.Value;
            }

			set
			{
				EnsureNotDisposed();
				if (_scene3 != value)
				{
					_scene3 = value;
					Utility.Threading.ExecuteAction(() =>
                        nudScene3.Value = value, this);
				}
			}
		}


		#endregion
    }
}
