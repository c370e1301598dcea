using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;

namespace ZigbeeIoLib.Operations
{
  /// <summary>
  /// Start, Cleanup and Interrupt only queue work; their effects and events arrive later on the
  /// action runner.
  /// </summary>
  internal interface IOperation
  {
    #region Public interface

    /// <summary>
    /// Start the operation.
    /// An operation event of type OperationStarted will be send to the starter when the operation has started.
    /// </summary>
    void Start();


    /// <summary>
    /// Ask the operation to cleanup.
    /// An operation event of type CleanupCompleted will be send to the starter when the operation has been cleaned up and can be deleted.
    /// </summary>
    void Cleanup();
    #endregion


    #region Public events

    /// <summary>
    /// This event is triggered when an update from an operation must be send to the owner.
    /// </summary>
    event EventHandler<OperationEventArgs> OperationEvent;


    /// <summary>
    /// Interrupt the operation.
    /// </summary>
    void Interrupt();
  }
  #endregion

  /// <summary>
  /// Base class to be implemented by all operation objects.
  /// 
  /// Operation objects are used to control all IO within a network to other operations
  /// </summary>
  internal abstract class Operation : IOperation
  {
    #region Properties

    /// <summary>
    /// Read-only access to the ActionRunner instance.
    /// </summary>
    internal IActionRunner ActionRunner { get; private set; }


    /// <summary>
    /// Read-only access to the connectionController instance.
    /// </summary>
    internal IConnectionController ConnectionController { get; private set; }


    /// <summary>
    /// Read-only access to the Timer instance.
    /// </summary>
    internal IZigBeeIoTimerManager Timer { get; private set; }
    #endregion


    #region Public implementation

    /// <summary>
    /// OperationEvent handler
    /// Will call all delegates added to the handler.
    /// </summary>
    /// <param name="e">Event argument.</param>
    protected void OnOperationEvent(OperationEventArgs e)
    {
      // Raised synchronously on the caller's thread, unlike the interface ports' asynchronous
      // events.
      if (OperationEvent != null)
      {
        OperationEvent(this, e);
      }
    }


    /// <summary>
    /// OnStart handler - called to the derived class
    /// when the "Start" method is called.
    /// </summary>
    protected abstract void OnStart();


    /// <summary>
    /// OnCleanup handler - called to the derived class
    /// when the "Cleanup" method is called.
    /// </summary>
    protected abstract void OnCleanup();


    /// <summary>
    /// OnInterrupt handler - called to the derived class
    /// when the "Interrupt" method is called.
    /// </summary>
    protected abstract void OnInterrupt();


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="actionRunner">Reference to the action runner that runs this operation object.</param>
    /// <param name="connectionController">The Connection Controller instance through which this operation object will connect to the Zigbee Network.</param>
    protected Operation(IActionRunner actionRunner, IConnectionController connectionController)
    {
      this.ActionRunner = actionRunner;
      this.ConnectionController = connectionController;
      // Each operation gets its own timer manager from the runner it belongs to.
      this.Timer = actionRunner.NewZigBeeIoTimerManager();
    }


    #endregion


    #region IOperation Members      implementation

    /// <summary>
    /// Start implementation.
    /// </summary>
    public void Start()
    {
      // OperationStarted is raised only after OnStart returns, on the runner's thread; an
      // exception in OnStart means it is never raised.
      ActionRunner.SelfAction(() =>
      {
        OnStart();
        OnOperationEvent(OperationEventArgs.OperationStarted);
      });
    }


    /// <summary>
    /// Cleanup implementation.
    /// </summary>
    public void Cleanup()
    {
      ActionRunner.SelfAction(() =>
      {
        // CleanupCompleted signals the owner the object may now be deleted, so it must follow
        // OnCleanup.
        OnCleanup();
        OnOperationEvent(OperationEventArgs.CleanupCompleted);
      });
    }


    /// <summary>
    /// Interrupt implementation.
    /// </summary>
    public void Interrupt()
    {
      ActionRunner.SelfAction(OnInterrupt);
    }
    

    /// <summary>
    /// OperationEvent interface.
    /// </summary>
    public event EventHandler<OperationEventArgs> OperationEvent;
    #endregion
  }
}
