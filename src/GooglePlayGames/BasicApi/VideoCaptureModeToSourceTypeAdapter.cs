namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The video capture mode.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Capturing is not yet supported.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Capturing to a file.
        /// </summary>
        File = 0,
        /// <summary>
        /// Capturing to the stream.
        /// </summary>
        Stream = 1,
    }

    /// <summary>
    /// The overlay state of the capture user interface.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Overlay state is unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Overlay is shown.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// Capture has started.
        /// </summary>
        Started = 2,

        /// <summary>
        /// Capture has ended.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// Overlay is dismissed.
        /// </summary>
        Dismissed = 4
    }
}
