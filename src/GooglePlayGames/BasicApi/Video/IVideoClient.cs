namespace GooglePlayGames.BasicApi.Video
{
    using System;

    /// <summary>
    /// Interface for overlay state change notifications.
    /// </summary>
    public interface CaptureOverlayStateListener
    {
        /// <summary>
        /// An event that fires when the capture overlay state changes.
        /// </summary>
        /// <param name="overlayState">The new overlay state.</param>
        void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
    }

    /// <summary>
    /// The video client interface for Native Google Play Games video capture.
    /// </summary>
    public interface IVideoClient
    {
        /// <summary>
        /// Gets the capture capabilities.
        /// </summary>
        /// <param name="callback">A callback called with the response code and
        /// capabilities.</param>
        void GetCaptureCapabilities(Action<ResponseStatus, VideoCapabilities> callback);

        /// <summary>
        /// Shows the capture overlay.
        /// </summary>
        void ShowCaptureOverlay();

        /// <summary>
        /// Gets the capture state.
        /// </summary>
        /// <param name="callback">A callback called with the response code and
        /// state.</param>
        void GetCaptureState(Action<ResponseStatus, VideoCaptureState> callback);

        /// <summary>
        /// Checks if capture is available.
        /// </summary>
        /// <param name="captureMode">The capture mode of interest.</param>
        /// <param name="callback">A callback called with the response code and
        /// bool availability.</param>
        void IsCaptureAvailable(
            VideoCaptureMode captureMode,
            Action<ResponseStatus, bool> callback);

        /// <summary>
        /// Checks if recording is supported.
        /// </summary>
        /// <returns><c>true</c> if the feature is supported.  <c>false</c> otherwise.</returns>
        bool IsCaptureSupported();

        /// <summary>
        /// Registers a listener for overlay state change events.  This can be called to
        /// replace a previously registered callback with a new one.
        /// </summary>
        /// <param name="listener">The listener to register.</param>
        void RegisterCaptureOverlayStateChangedListener(CaptureOverlayStateListener listener);

        /// <summary>
        /// Unregisters any listener for overlay state change events.
        /// </summary>
        void UnregisterCaptureOverlayStateChangedListener();
    }
}
