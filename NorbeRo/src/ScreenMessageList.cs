using System.Collections.Generic;
using System.Text; //for StringBuilder()

namespace NorbeRo
{
    public class ScreenMessageList
    {

        protected List<SCREEN_MESSAGE> m_screenMessages = new List<SCREEN_MESSAGE>();
        protected int m_maxScreenMessages = 100; /*per im-screen* fetch */
        /// <summary>
        /// Starts true so the first change check reports an update even with no messages yet.
        /// </summary>
        protected bool m_bHasBeenAnUpdate = true; //show updates on first attempt;

        public void ClearMessages()
        {
            lock (m_screenMessages)
            {
                m_screenMessages.Clear();
            }
        }

        /// <summary>
        /// set new sizeLimit on list, and fetch copy of list
        /// </summary>
        /// <param name="newMaxScreenMessagesToStoreAndFetch"></param>
        /// <returns></returns>
        public List<SCREEN_MESSAGE> GetScreenMessagesListCopy(int newMaxScreenMessagesToStoreAndFetch)
        {
            List<SCREEN_MESSAGE> output = new List<SCREEN_MESSAGE>();
            // Copies each message inside the lock so callers can read the copy without holding the
            // lock.
            lock (m_screenMessages)//critical section, can lead to block in realtime output to screen, so, keep asap.
            {
                for (int i = 0; i < m_screenMessages.Count; ++i)
                {
                    SCREEN_MESSAGE newMess = new SCREEN_MESSAGE(m_screenMessages[i]);
                    output.Add(newMess);
                }
            }
            // The new limit is set outside the lock and only enforced on the next add; the list is
            // not trimmed now.
            m_maxScreenMessages = newMaxScreenMessagesToStoreAndFetch;//new size-limit for next frame;
            return output;
        }


        public ScreenMessageList() { }

        public void AddScreenMessage(string str)
        {
            lock (m_screenMessages)
            {
                SCREEN_MESSAGE newMess = new SCREEN_MESSAGE(str);
                m_screenMessages.Add(newMess);
                // Trimming runs under the same lock as the add, so the list never stays above the
                // limit.
                LimitListSize();//so not too many growing unbounded;
                m_bHasBeenAnUpdate = true;
            }
        }

        public void AddAdditionalMessages(List<string> newMessages)
        {
            lock (m_screenMessages)
            {
                for (int i = 0; i < newMessages.Count; ++i)
                {
                    var mess = newMessages[i];
                    SCREEN_MESSAGE newMess = new SCREEN_MESSAGE(mess);
                    m_screenMessages.Add(newMess);
                }
                LimitListSize();//so not too many growing unbounded;
                m_bHasBeenAnUpdate = true;
            }
        }

        public void AddScreenMessage(string str, TextColour textColour)
        {
            lock (m_screenMessages)
            {
                SCREEN_MESSAGE newMess = new SCREEN_MESSAGE(str, textColour);
                m_screenMessages.Add(newMess);

                LimitListSize();//so not too many growing unbounded;
                m_bHasBeenAnUpdate = true;
            }
        }

        protected void LimitListSize()
        {
            // Drops the oldest messages first. A limit of 0 or below empties the list on every
            // add.
            while (m_screenMessages.Count > m_maxScreenMessages)
            {
                m_screenMessages.RemoveAt(0);
            }
        }

        /// <summary>
        /// The flag is read and cleared under the lock, so an update made meanwhile is not lost.
        /// </summary>
        public bool HaveMessagesChanged_andClearFlag()
        {
            lock (m_screenMessages)
            {
                bool result = m_bHasBeenAnUpdate;
                m_bHasBeenAnUpdate = false;
                return result;
            }
        }

        //This gets an output of messages, with timestamps;
        public string GetAllMessagesString()
        {
            lock (m_screenMessages)
            {
                string output = "";
                for (int i = 0; i < m_screenMessages.Count; ++i)
                {
                    SCREEN_MESSAGE mess = m_screenMessages[i];
                    string officialMess = mess.m_message;
                    // Only the time of day is shown, so messages from different days look alike.
                    string timeString = mess.m_dateTime.ToLongTimeString();
                    output += (timeString + ": " + officialMess + "\r\n");

                }
                return output;
            }
        }
    }//End of ScreenMessageList;


}
