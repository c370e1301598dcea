/// <summary>
/// Holds one mutable string, set by the constructor and read or replaced through Value.
/// </summary>
class StringValueHolder
{
    private string devicePortType_;

    public string Value
    {
        get { return devicePortType_; }
        set { devicePortType_ = value; }
    }

    public StringValueHolder(string value)
    {
        devicePortType_ = value;
    }
}
