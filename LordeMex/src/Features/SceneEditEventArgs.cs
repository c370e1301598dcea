using System;

namespace LordeMex.Features
{
    /// <summary>
    /// Arguments of <see cref="PlotControlTime.SceneEdit"/>; its one handler reads nothing from them.
    /// </summary>
    public class SceneEditEventArgs : EventArgs
    {
    }
}
