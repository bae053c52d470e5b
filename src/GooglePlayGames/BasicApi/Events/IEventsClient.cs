namespace GooglePlayGames.BasicApi.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Event client used to fetch and manip events and players event stats
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events for the given user.
        /// </summary>
        /// <param name="source">Data source.</param>
        /// <param name="callback">Results.</param>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus,
            List<IEvent>> callback);

        /// <summary>
        /// Fetchs the event identified by <param name="eventId"></param>
        /// </summary>
        /// <param name="source">Data source.</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="callback">Results.</param>
        void FetchEvent(DataSource source, string eventId,
            System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments an event by the player.
        /// </summary>
        /// <param name="eventId">Event to increment</param>
        /// <param name="stepsToIncrement">amount to get incremented by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
