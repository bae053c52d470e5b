namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Encapsulates the result of a service method call. It contains a Status which
    /// indicates whether the call was successful or handled safely. This interface is intended to be
    /// extended for each type of result returned.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// Returns the value of the service-specific status code.
        /// </summary>
        /// <returns>service-specific status code returned by the service.</returns>
        Status getStatus();
    }
}
