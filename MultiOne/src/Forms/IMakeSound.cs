namespace MultiOne.Forms
{
    /// <summary>
    /// Signals the end of a read or write to the user with a sound.
    /// </summary>
    internal interface IMakeSound
    {
        void Success();

        void Failure();
    }
}
