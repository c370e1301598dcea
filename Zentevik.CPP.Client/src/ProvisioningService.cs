using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Zentevik.CPP.Client
{
  /// <summary>
  /// Identity information.
  /// </summary>
  public class IdentityInformation
  {
    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    public string id;
    /// <summary>
    /// Gets or sets the version.
    /// </summary>
    public string version;
    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    public string type;
  }
  /// <summary>
  /// Service class that holds the device level user details.
  /// </summary>
  public class PeripheralDevice
  {
    /// <summary>
    /// The deviceId.
    /// </summary>
    public string peripheralDeviceId;

    /// <summary>
    /// The Peripheral DeviceType.
    /// </summary>
    public string peripheralDeviceType;
    /// <summary>
    /// The Peripheral DeviceType version.
    /// </summary>
    public string peripheralDVersion;
  }
  /// <summary>
  /// Service class that holds the user information, user name and password
  /// to be used to provision an user.
  /// </summary>
  public class UserInfo
  {
    /// <summary>
    /// Gets or sets the name of the user.
    /// </summary>
    /// <value>The name of the user.</value>
    public string userName;
    /// <summary>
    /// Gets or sets the password.
    /// </summary>
    /// <value>The password.</value>
    public string password;

    /// <summary>
    /// 3rd party provider/application.
    /// </summary>
    public string provider;
  }

  /// <summary>
  /// Service class that holds information necessary to perform the
  /// provisioning of an user.
  /// </summary>
  public class ProvisioningService
  {
    // Data set by the user using the hander
    private int messageId;

    /// <summary>
    /// The setters below only store values; this class shown here never reads them back.
    /// </summary>
    private bool isUserSpecificInstallation;

    private ICallbackHandler callbackHandler;

    private UserInfo userDetials;

    private List<PeripheralDevice> peripheralDevicesList;

    public ProvisioningService(ICallbackHandler callbackHandlerObj)
    {
      this.callbackHandler = callbackHandlerObj;
      // -1 means no request has been issued.
      this.messageId = -1;
    }

    /// <summary>
    /// Peripheral Devices List.
    /// </summary>
    public List<PeripheralDevice> SetPeripheralDevicesList
    {
      set { this.peripheralDevicesList = value; }
    }

    /// <summary>
    /// User details.
    /// </summary>
    public UserInfo SetUserDetails
    {
      set { this.userDetials = value; }
    }
    /// <summary>
    /// To know whether user specific instaleld or not.
    /// </summary>
    /// <value><c>true</c> if set is user specifi install; otherwise, <c>false</c>.</value>
    public bool SetIsUserSpecificInstall
    {
      set { this.isUserSpecificInstallation = value; }
    }
    /// <summary>
    /// To get Message ID.
    /// </summary>
    /// <value>The get message ID.</value>
    public int GetMessageId
    {
      get { return this.messageId; }
    }
  }

}
