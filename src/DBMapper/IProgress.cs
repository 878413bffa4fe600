namespace DBMapper
{
    /// <summary>
    /// A long process reports its progress here and asks whether it has to stop.
    /// </summary>
    public interface IProgress
    {
        bool NeedToStop { get; }
        void Title(string title);
        void Range(int min, int max);
        void Progress(int value);
        void Message(string text);
        bool Abort();
        void Stop();
    }
}
