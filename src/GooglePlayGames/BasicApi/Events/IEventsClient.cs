using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Client for accessing game's events.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events of this game.
        /// </summary>
        /// <param name="source">Where to retrieve the events from.</param>
        /// <param name="callback">Callback to receive the events' list.</param>
        void FetchAllEvents(
            DataSource source,
            System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches event identified by <c>eventId</c>.
        /// </summary>
        /// <param name="source">Where to retrieve the event from.</param>
        /// <param name="eventId">Id of the event to retrieve.</param>
        /// <param name="callback">Callback to receive event.</param>
        void FetchEvent(
            DataSource source,
            string eventId,
            System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event by a number of steps.
        /// </summary>
        /// <param name="eventId">Id of the event.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }

    /// <summary>
    /// Indicates the visibility perceived by the user.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is hidden.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event is visible.
        /// </summary>
        Revealed = 2,
    }
}
