using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    /// <summary>
    /// The handler fields behind the events of ZentevikDali209Control that its other pieces use.
    /// </summary>
    public partial class ZentevikDali209Control : UserControl
    {
        private EventHandler changedCctStepHandler;

        private EventHandler<PropertyEventArgs> changedScenesHandler;

        private EventHandler closingHandler;

        private EventHandler enterHandler;

        private EventHandler leaveHandler;

        private EventHandler validatedHandler;

        /// <summary>
        /// Repaints the control at once, after the handlers have seen a new status.
        /// </summary>
        private Action _refreshSync => Refresh;
    }
}
