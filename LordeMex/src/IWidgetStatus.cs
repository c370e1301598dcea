/*
 * A single settable BorderStatus for widgets that report a border state.
 */
using System.Runtime.InteropServices;

namespace LordeMex
{
    [ComVisible(false)]
    public interface IWidgetStatus
    {
        BorderStatus WidgetStatus { get; set; }
    }
}
