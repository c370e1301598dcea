/*
 * Exposes the text, border status and status message of the scene 3 to 5 text boxes, and the text
 * of scene 6, as properties of the control. Every accessor first calls EnsureNotDisposed. Getters
 * read the widget or decorator directly, while setters hand the assignment to
 * Threading.ExecuteAction together with this control. Text setters skip that call when the box
 * already holds the value, and status-message setters skip it when the value matches the one
 * cached in a private field. Status setters always make the call.
 */
using System.Windows.Forms;
using LordeMex.Features;
using Utility;

namespace LordeMex.Features
{
  public partial class ZentevikDali209Control : UserControl
  {
    public string Scene3
    {
      get
      {
        EnsureNotDisposed();
        return this.scene3Textbox.Text;
      }
      set
      {
        EnsureNotDisposed();
        // Comparing with the box's current text means that assigning the same string, for example
        // "A" over "A", never reaches Threading.ExecuteAction.
        if (this.scene3Textbox.Text == value)
          return;
        Threading.ExecuteAction(() => this.scene3Textbox.Text = value, this);
      }
    }

    public BorderStatus Scene3Status
    {
      get
      {
        EnsureNotDisposed();
        return this.scene3Textbox.WidgetStatus;
      }
      set
      {
        EnsureNotDisposed();
        // There is no equality check here, so every set calls ExecuteAction, even when the status
        // is already the current one.
        Threading.ExecuteAction(() => this.scene3Textbox.WidgetStatus = value, this);
      }
    }

    public string Scene3StatusMessage
    {
      get
      {
        EnsureNotDisposed();
        return this._decoratorScene3.StatusMessage;
      }
      set
      {
        EnsureNotDisposed();
        // The guard checks the cached _scene3StatusMessage, not the decorator's message that the
        // getter returns. A message changed on the decorator elsewhere is therefore not re-sent if
        // it equals the last value set here.
        if (this._scene3StatusMessage == value)
          return;
        // The cache is updated before ExecuteAction is called, so a repeated call with the same
        // value returns at once.
        this._scene3StatusMessage = value;
        Threading.ExecuteAction(() => this._decoratorScene3.StatusMessage = value, this);
      }
    }

    public string Scene4
    {
      get
      {
        EnsureNotDisposed();
        return this.scene4Textbox.Text;
      }
      set
      {
        EnsureNotDisposed();
        if (this.scene4Textbox.Text == value)
          return;
        Threading.ExecuteAction(() => this.scene4Textbox.Text = value, this);
      }
    }

    public BorderStatus Scene4Status
    {
      get
      {
        EnsureNotDisposed();
        return this.scene4Textbox.WidgetStatus;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => this.scene4Textbox.WidgetStatus = value, this);
      }
    }

    public string Scene4StatusMessage
    {
      get
      {
        EnsureNotDisposed();
        return this._decoratorScene4.StatusMessage;
      }
      set
      {
        EnsureNotDisposed();
        if (this._scene4StatusMessage == value)
          return;
        this._scene4StatusMessage = value;
        Threading.ExecuteAction(() => this._decoratorScene4.StatusMessage = value, this);
      }
    }

    public string Scene5
    {
      get
      {
        EnsureNotDisposed();
        return this.scene5Textbox.Text;
      }
      set
      {
        EnsureNotDisposed();
        if (this.scene5Textbox.Text == value)
          return;
        Threading.ExecuteAction(() => this.scene5Textbox.Text = value, this);
      }
    }

    public BorderStatus Scene5Status
    {
      get
      {
        EnsureNotDisposed();
        return this.scene5Textbox.WidgetStatus;
      }
      set
      {
        EnsureNotDisposed();
        Threading.ExecuteAction(() => this.scene5Textbox.WidgetStatus = value, this);
      }
    }

    public string Scene5StatusMessage
    {
      get
      {
        EnsureNotDisposed();
        return this._decoratorScene5.StatusMessage;
      }
      set
      {
        EnsureNotDisposed();
        if (this._scene5StatusMessage == value)
          return;
        this._scene5StatusMessage = value;
        Threading.ExecuteAction(() => this._decoratorScene5.StatusMessage = value, this);
      }
    }

    public string Scene6
    {
      get
      {
        EnsureNotDisposed();
        return this.scene6Textbox.Text;
      }
      set
      {
        EnsureNotDisposed();
        // This uses the same guard as Scene3, so unchanged text is not reassigned.
        if (this.scene6Textbox.Text == value)
          return;
        Threading.ExecuteAction(() => this.scene6Textbox.Text = value, this);
      }
    }
  }
}
