namespace Zentevik.CPP.Client
{
  /// <summary>
  /// TLS error details.
  /// </summary>
  public class TLSErrorDetails
  {
    /// <summary>
    /// Gets or sets,TLS status.
    /// </summary>
    public string tlsStatus;
    /// <summary>
    /// Gets or sets,TLS connection string.
    /// </summary>
    public string tlsConnection;
    /// <summary>
    /// Gets or sets TLS protocol.
    /// </summary>
    public string tlsProtocol;
    /// <summary>
    /// Gets or sets TLS version.
    /// </summary>
    public string tlsVersion;
    /// <summary>
    /// Gets or sets TLS cipher suite.
    /// </summary>
    public string tlsCipherSuite;
    /// <summary>
    /// Gets or sets root CA fingerprint.
    /// </summary>
    public string rootCAFingerprint;
    /// <summary>
    /// Gets or sets root CA subject.
    /// </summary>
    public string rootCASubject;
    /// <summary>
    /// Initializes a new instance of the <see cref="Zentevik.CPP.Client.TLSErrorDetails"/> class.
    /// </summary>
    public TLSErrorDetails()
    {
    }
  }
  /// <summary>
  /// HTTP error details.
  /// </summary>
  public class HTTPErrorDetails
  {
    /// <summary>
    /// Gets or sets,HTTP status.
    /// </summary>
    public string httpStatus;
    /// <summary>
    /// Gets or sets,HTTP detailed string.
    /// </summary>
    public string httpDetailedString;
    /// <summary>
    /// Initializes a new instance of the <see cref="Zentevik.CPP.Client.HTTPErrorDetails"/> class.
    /// </summary>
    public HTTPErrorDetails()
    {
    }
  }
  /// <summary>
  /// ICP stack error details.
  /// </summary>
  public class ICPStackErrorDetails
  {
    /// <summary>
    /// Gets or sets,ICP stack status.
    /// </summary>
    public string icpStackStatus;
    /// <summary>
    /// Gets or sets ICP stack detailed string.
    /// </summary>
    public string icpStackDetailedString;
    /// <summary>
    /// Initializes a new instance of the <see cref="Zentevik.CPP.Client.ICPStackErrorDetails"/> class.
    /// </summary>
    public ICPStackErrorDetails()
    {
    }
  }
  /// <summary>
  /// Class that holds all error data necessary to debug any connectivity issue like TLS issues, network 
  /// failure...etc.
  /// </summary>
  public class ErrorDetails
  {
    /// <summary>
    /// Gets or sets,Component path.
    /// </summary>
    public string componentPath;
    /// <summary>
    /// Gets or sets operation name.
    /// </summary>
    public string operationName;
    /// <summary>
    /// Gets or sets number of retries.
    /// </summary>
    public string noOfRetries;
    /// <summary>
    /// Gets or sets response time.
    /// </summary>
    public string responseTime;
    /// <summary>
    /// Gets or sets network host.
    /// </summary>
    public string networkHost;
    /// <summary>
    /// Gets or sets 3p certificate thumbprint.
    /// </summary>
    public string certThumprint;
    /// <summary>
    /// Gets or sets 3rd party certificate serial number.
    /// </summary>
    public string certSerialNumber;
    /// <summary>
    /// Gets or sets certificate subject.
    /// </summary>
    public string certSubject;
    /// <summary>
    /// Gets or sets certificate issuer.
    /// </summary>
    public string certIssuer;
    /// <summary>
    /// Gets or sets certificate not before.
    /// </summary>
    public string certNotBefore;
    /// <summary>
    /// Gets or sets certificate not after.
    /// </summary>
    public string certNotAfter;
    /// <summary>
    /// Gets or sets TLS error details.
    /// </summary>
    public TLSErrorDetails tlsErrorDetails;
    /// <summary>
    /// Gets or sets HTTP error details.
    /// </summary>
    public HTTPErrorDetails httpErrorDetails;
    /// <summary>
    /// Gets or sets ICP stack details.
    /// </summary>
    public ICPStackErrorDetails icpStackDetails;
    /// <summary>
    /// Initializes a new instance of the <see cref="Zentevik.CPP.Client.ErrorDetails"/> class.
    /// </summary>
    public ErrorDetails()
    {
    }
  }
}
