namespace CoolPrintPreview {
	using System.Drawing;
	using System.Reflection.Emit;
	using System.Windows.Forms;

    /// <summary>
	/// Specifies how to zoom the preview component
	/// </summary>
	internal enum ZoomMode
	{
		/// <summary>
		/// Actual Size. Uses screen resolution to display the page as it would
        /// print in actual size.
		/// </summary>
		ActualSize,
		/// <summary>
		/// Full Page Mode
		/// </summary>
		FullPage,
		/// <summary>
		/// Page Width Mode
		/// </summary>
		PageWidth,
		/// <summary>
		/// Two Page Preview Mode
		/// </summary>
		TwoPages,
		/// <summary>
		/// Custom Zoom. Use this to set up custom rendering on screen..
		/// If this mode is used the Zoom setting determines the zoom factor.
        /// Eg. values 0.25 .. 4.0 for 25% .. 400%
		/// </summary>
		Custom
	}
}
