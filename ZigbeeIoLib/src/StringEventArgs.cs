namespace ZigbeeIoLib
{
    /// <summary>
    /// A text result, such as a version, with its error code; err is the same code as Errorcode.
    /// </summary>
    public class StringEventArgs : ResultEventArgs
    {
        public string str;

        public StringEventArgs(Error error)
            : this(null, error)
        {
        }

        public StringEventArgs(string str, Error error)
            : base(error)
        {
            this.str = str;
        }

        public Error err
        {
            get { return error; }
        }
    }
}
