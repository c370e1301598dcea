/*
 * Declares five public events in this part of the control's partial class, for subscribers to
 * follow changes to level and fade settings.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Utility;
namespace LordeMex.Features {
  public partial class ZentevikDali102MC4Control : UserControl {
    public event EventHandler ChangedSystemFailureLevel3;
    public event EventHandler ChangedMinLevel3;
    public event EventHandler ChangedMaxLevel3;
    public event EventHandler ChangedFadeTime3;
    public event EventHandler ChangedFadeRate3;
  }
}
