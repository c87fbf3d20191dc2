/*
 * Counts events, and when one arrives after more than the update interval has passed, turns the
 * count into a rate and folds it into a rolling average. Rates change only when an event arrives,
 * and GetEventsPerSec returns the latest values.
 */
using System;

namespace NorbeRo
{
    public class EventsPerSecCounter
    {
        private int m_eventsSinceLastCheck = 0;
        /// <summary>
        /// Starts at year one, so the first event always triggers an update over a huge elapsed
        /// time and gives a rate close to 0.
        /// </summary>
        private DateTime m_timeOfLastUpdate = new DateTime(0);
        private TimeSpan m_timeBetweenUpdates = new TimeSpan(0, 0, 1);

        private double m_eventsPerSec = 0;
        private double m_rollAverageEventsPerSec = 0;

        public EventsPerSecCounter(TimeSpan timeBetweenUpdates)
        {
            m_timeBetweenUpdates = timeBetweenUpdates;
        }

        public void IncEventCounter_andUpdateEventsPerSec()
        {
            m_eventsSinceLastCheck++;

            TimeSpan timeSinceLastUpdate = DateTime.Now - m_timeOfLastUpdate;

            if (timeSinceLastUpdate > m_timeBetweenUpdates)
            {
                double numSecs = timeSinceLastUpdate.TotalMilliseconds / 1000.0;
                m_eventsPerSec = m_eventsSinceLastCheck / numSecs;

                // rolling average
                m_rollAverageEventsPerSec = (m_rollAverageEventsPerSec * 9 + m_eventsPerSec) / 10;

                m_timeOfLastUpdate = DateTime.Now;
                m_eventsSinceLastCheck = 0;
            }
        }

        public void GetEventsPerSec(out double eventsPerSec,
                                    out double rollAvEventsPerSec)
        {
            eventsPerSec = m_eventsPerSec;
            rollAvEventsPerSec = m_rollAverageEventsPerSec;
        }
    }


}
