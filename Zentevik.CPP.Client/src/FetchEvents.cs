using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for the Event
    /// </summary>
    public class Event
    {
        private string eventId;                 // Unique event Id of the event
        private string eventType;               // Event type of the event
        private string serviceTag;              // Service tag from where this event originates
        private string action;                  // Event action of the event
        private string data;                    // Event data for the event
        private string replyTo;                 // Event Id to which this event is a reply to
        private string conversationId;          // Conversation Id for the event
        private int priority;                   // If the event is a priority event

        /// <summary>
        /// Constructor for the Event class.
        /// Initializes the class members by unmarshalling data from the native icpEventSt structure.
        /// </summary>
        /// <param name="pEvent">Pointer to a unmanaged event structure</param>
        internal unsafe Event(icpEventSt* pEvent)
        {
            // A null event pointer leaves every field null and the priority zero.
            if (IntPtr.Zero != (IntPtr)pEvent)
            {
                // The first five strings are read without a null check, so a null native field
                // yields a null managed string.
                IntPtr byteptrEventId = (IntPtr)pEvent->eventId;
                this.eventId = Marshal.PtrToStringAnsi(byteptrEventId);

                IntPtr byteptrEventType = (IntPtr)pEvent->eventType;
                this.eventType = Marshal.PtrToStringAnsi(byteptrEventType);

                IntPtr byteptrServiceTag = (IntPtr)pEvent->serviceTag;
                this.serviceTag = Marshal.PtrToStringAnsi(byteptrServiceTag);

                IntPtr byteptrAction = (IntPtr)pEvent->action;
                this.action = Marshal.PtrToStringAnsi(byteptrAction);

                IntPtr byteptrData = (IntPtr)pEvent->data;
                this.data = Marshal.PtrToStringAnsi(byteptrData);

                // replyTo and conversationId are optional in the native event; when absent they
                // stay null.
                if (IntPtr.Zero != (IntPtr)pEvent->replyTo)
                {
                    IntPtr byteptrReplyTo = (IntPtr)pEvent->replyTo;
                    this.replyTo = Marshal.PtrToStringAnsi(byteptrReplyTo);
                }
                if (IntPtr.Zero != (IntPtr)pEvent->conversationId)
                {
                    IntPtr byteptrConvsationId = (IntPtr)pEvent->conversationId;
                    this.conversationId = Marshal.PtrToStringAnsi(byteptrConvsationId);
                }
                // The priority is copied as a plain integer; the value is not checked against any
                // range.
                this.priority = (int)pEvent->priority;
            }
        }
        /// <summary>
        /// Event ID.
        /// </summary>
        public string GetEventId
        {
            get { return eventId; }
        }
        /// <summary>
        /// Event Type.
        /// </summary>
        public string GetEventType
        {
            get { return eventType; }
        }
        /// <summary>
        /// ServiceTag.
        /// </summary>
        public string GetServiceTag
        {
            get { return serviceTag; }
        }
        /// <summary>
        /// Event Action.
        /// </summary>
        public string GetAction
        {
            get { return action; }
        }
        /// <summary>
        /// Event data.
        /// </summary>
        public string GetData
        {
            get { return data; }
        }
        /// <summary>
        /// ReplyTo event ID.
        /// </summary>
        public string GetReplyToId
        {
            get { return replyTo; }
        }
        /// <summary>
        /// Conversation ID.
        /// </summary>
        public string GetConversationId
        {
            get { return conversationId; }
        }
        /// <summary>
        /// Event priority.
        /// </summary>
        public int GetPriority
        {
            get { return priority; }
        }
    }

    /// <summary>
    /// Wrapper class for the EventsResponse structure
    /// </summary>
    public class EventsResponse : ICallback
    {
        int totalNumOfEvents;                  // Total number of events available in the client queue for the subscriber service
        int eventsReturned;                    // Total number of events returned in the response

        List<Event> events;                    // List containing event objects

        /// <summary>
        /// Constructor for the EventsResponse class.
        /// Initializes the class members by unmarshalling data from the native icpEventRspSt structure.
        /// </summary>
        /// <param name="pEventsRsp">Pointer to an unmanaged event response structure</param>
        internal unsafe EventsResponse(icpEventRspSt* pEventsRsp)
        {
            // With a null response the events list stays null, not empty, and both counts stay
            // zero.
            if (IntPtr.Zero != (IntPtr)pEventsRsp)
            {
                this.totalNumOfEvents = (int)pEventsRsp->totalNoOfEvents;
                // Only eventsReturned entries are converted; totalNumOfEvents may be larger, since
                // it counts events still queued beyond this batch.
                this.eventsReturned = (int)pEventsRsp->eventsReturned;
                this.events = new List<Event>();

                // The native events field must point to a contiguous array of at least
                // eventsReturned structures. A zero or negative count gives an empty list.
                for (int index = 0; index < eventsReturned; ++index)
                {
                    // Pointer arithmetic steps in whole icpEventSt units, so index 2 addresses the
                    // third structure.
                    Event objEvent = new Event((icpEventSt*)pEventsRsp->events + index);
                    events.Add(objEvent);
                }
            }
        }
        /// <summary>
        /// Total number of events.
        /// </summary>
        public int GetTotalNumOfEvents
        {
            get { return totalNumOfEvents; }
        }
        /// <summary>
        /// Retrieved events count.
        /// </summary>
        public int GetNumOfEventsReturned
        {
            get { return eventsReturned; }
        }
        /// <summary>
        /// Event List.
        /// </summary>
        public List<Event> GetEvents
        {
            get { return events; }
        }
        /// <summary>
        /// Callback invoked for the get events response.
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response of the get events command</param>
        /// <param name="messageId">Message Identifier used for this instance of get events operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // On failure the handler gets null instead of this object.
                if (Error.SUCCESS == status)
                {
                    callbackHandlerObj.Callback(commandId, status, messageId, this);
                }
                else
                {
                    callbackHandlerObj.Callback(commandId, status, messageId, null);
                }
            }
        }
    }

}
