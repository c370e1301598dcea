/// <summary>
/// Holds one string that callers read and replace through Value, starting from the constructor's
/// argument.
/// </summary>
internal class ValueHolder
{
  #region Fields

  private string _value;

  #endregion

  #region Public Properties

  public string Value
  {
    get { return _value; }
    set { _value = value; }
  }

  #endregion

  #region Constructor

  public ValueHolder(string value)
  {
    _value = value;
  }

  #endregion
}
