/*
 * Runs a callback over and over on one dedicated thread, passing it 0 each time, until
 * TerminateWorkerThread sets a volatile stop flag. A second StartWorkerThread call is ignored
 * because the thread field is never cleared. Termination polls every 50 ms, for at most 5 seconds,
 * for the loop to report that it has stopped, then returns either way without joining.
 */
using System;
using System.Threading;

namespace NorbeRo
{
    public class CWthread
    {
        private Thread m_theThread = null;
        public int m_minSleepBetweenCalls_milliSecs = 0;

        private volatile bool m_bEndWorkerThreadNow = false;
        private volatile bool m_bWorkerThreadRunning = false;

        // the work callback invoked repeatedly by the thread
        private Action<int> m_theWorkFunc;

        public CWthread() { }

        ~CWthread()
        {
            TerminateWorkerThread();
        }

        public void StartWorkerThread(Action<int> workFunc)
        {
            if (m_theThread == null)
            {
                m_theWorkFunc = workFunc;

                m_theThread = new Thread(DoWorkLoop);
                m_theThread.Start();
            }
        }

        // this the loop the thread does its work on
        private void DoWorkLoop()   
        {
            m_bWorkerThreadRunning = true;

            while (!m_bEndWorkerThreadNow)
            {
                m_theWorkFunc(0);
            }

            m_bWorkerThreadRunning = false;
        }

        public void TerminateWorkerThread()
        {
            // call this to stop the thread
            m_bEndWorkerThreadNow = true;

            int maxWaitTime_millisec = 5000;
            int sleepTime_millisec = 50, waitedMillisec = 0;

            do
            {
                // The do-while sleeps at least once, even when no thread was ever started.
                Thread.Sleep(sleepTime_millisec);
                waitedMillisec += sleepTime_millisec;
            }
            while (waitedMillisec < maxWaitTime_millisec && m_bWorkerThreadRunning);
        }
    }
}
