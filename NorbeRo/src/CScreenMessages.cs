/*
 * Keeps a lock-guarded list of timestamped messages that threads can add to, prune by age and read
 * back as text. AddScreenMessage appends a message stamped with the current time.
 * RemoveOldMessagesFromList drops messages past a given age, and GetRecentMessagesText formats the
 * newest ones. All three lock the same list object, so each runs as a whole against the others.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NorbeRo
{
    /// <summary>
    /// A class to manage the output (and buffering) of multi-threaded messages.
    /// </summary>
    public class CScreenMessages
    {


        //Might need to make this static in future;
        public void AddScreenMessage(string newMessStr, TimeSpan maxMessageAge)
        {

            lock (m_screenMessageList)
            {
                // The stamp is taken when the message is added, and later age checks compare
                // against it.
                SCREEN_MESSAGE newScreenMess = new SCREEN_MESSAGE(newMessStr, DateTime.Now, TextColour.black);
                m_screenMessageList.Add(newScreenMess);
            }
        }


        public void RemoveOldMessagesFromList(TimeSpan maxMessageAge)
        {
            lock (m_screenMessageList)
            {
                //get rid of all old messages
                List<SCREEN_MESSAGE> newList = new List<SCREEN_MESSAGE>();
                int listCount = m_screenMessageList.Count;
                for (int i = 0; i < listCount; ++i)
                {
                    // A message stamped at time t with maxMessageAge of 5 seconds survives every
                    // call up to t + 5 s and is dropped on the first call after that.
                    bool bTooOld = (DateTime.Now > m_screenMessageList[i].m_dateTime + maxMessageAge);
                    if (bTooOld == false)
                        newList.Add(m_screenMessageList[i]);
                }
                // Refills the same list object, since it is also the one being locked on.
                m_screenMessageList.Clear();
                m_screenMessageList.AddRange(newList);
            }
        }

        public string GetRecentMessagesText(int maxLines)
        {

            lock (m_screenMessageList)
            {
                StringBuilder sb = new StringBuilder();

                int fullSize = m_screenMessageList.Count;
                // Only the newest lines are shown, oldest first: with 7 messages and maxLines 3
                // the loop runs i = 4, 5, 6. A maxLines of zero or less starts the loop at or past
                // fullSize and gives an empty string.
                int linesToShow = Math.Min(fullSize, maxLines);

                for (int i = fullSize - linesToShow; i < fullSize; ++i)
                {
                    sb.Append(m_screenMessageList[i].GetMessageLine_withTime());
                    sb.Append("\r\n");
                }

                return sb.ToString();
            }
        }


        List<SCREEN_MESSAGE> m_screenMessageList = new List<SCREEN_MESSAGE>();
        TimeSpan m_maxMessageAge = new TimeSpan(0, 0, 5); //5 seconds;

    }//End of class CScreenMessages;


    /// <summary>
    /// information for each message;
    /// </summary>
	public class SCREEN_MESSAGE
	{
        public SCREEN_MESSAGE() { }
        //ctor (0 colour default)
        public SCREEN_MESSAGE(string str) 
        {
            // Colour is left at TextColour's default value.
            m_message = str;
            m_dateTime = DateTime.Now;
        }


        public SCREEN_MESSAGE(string str, TextColour textColour)
        {
            m_message = str;
            m_dateTime = DateTime.Now;
            m_textColour = textColour;
        }

        public SCREEN_MESSAGE(string str, DateTime dateTime, TextColour textColour)
        {
            m_message = str;
            m_dateTime = dateTime;
            m_textColour = textColour;
        }

        //ctor
        public SCREEN_MESSAGE(SCREEN_MESSAGE pSrc)
        { 
            m_message = pSrc.m_message;
            m_dateTime = pSrc.m_dateTime;
            m_textColour = pSrc.m_textColour;
        }

        public string GetMessageLine_withTime()
        {
            return TimeFuncs.GetLongDataAndTimeStr_withMsecs(m_dateTime) + ", " + m_message;
        }

        public TextColour m_textColour;
        public string m_message = "";
        /// <summary>
        /// Tick 0 is the time kept by a message built with the parameterless constructor.
        /// </summary>
        public DateTime m_dateTime = new DateTime(0);
    };


}
