namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Interface for receiving the result from the PendingResult when it is complete.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// Handles the Result when it is ready.
        /// </summary>
        /// <param name="result">result for whichever call was used to get the PendingResult for.</param>
        void onResult(R result);
    }
}
