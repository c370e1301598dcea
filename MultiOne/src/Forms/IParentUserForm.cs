namespace MultiOne.Forms
{
    /// <summary>
    /// What the main controller asks of the active document panel: read, write and reset it when
    /// the panel allows it, and set its access level.
    /// </summary>
    internal interface IParentUserForm
    {
        bool CanRead();
        void Read();
        bool CanWrite();
        void Write();
        bool CanWriteNetwork();
        void WriteNetwork();
        bool CanReset();
        void Reset();
        void SetAccessLevel(int accessLevelId);
    }
}
