namespace Utils.UI
{
    /// <summary>
    /// A progress window: title, text, a progress bar and a sub-progress bar.
    /// </summary>
    public interface IProgressForm
    {
        void Start();
        void SetTitle(string title, params object[] args);
        void SetText(string text, params object[] args);
        void SetRange(int min, int max);
        void SetProgress(int val);
        void SetSubRange(int min, int max);
        void SetSubProgress(int val);
        bool SubProgress { set; }
    }
}
