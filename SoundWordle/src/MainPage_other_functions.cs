/*
 * Contains the periodic work run by the page's background timer. The first tick reads today's two
 * words and the sound's location, stores the words, queues the sample load and grid creation on
 * the UI thread, and enables input. If the read fails, it flashes the error instead. Every tick
 * then draws the flashing text, plays the sample if requested, advances any letter reveal, and
 * shows the final message once its time has passed.
 */
using System;

using SoundWordleCommon_namespace;

using Xamarin.Forms;
using Xamarin.Essentials;

using NorbeRo;

namespace SoundWordle
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// System.Threading.Timer calls this on a thread-pool thread, so UI work further down is
        /// queued onto the main thread.
        /// </summary>
        void TimerCallbackFunc(Object stateInfo)
        {
            DoTimerUpdateTasks();

            return;
        }


        public void DoTimerUpdateTasks()
        {

            if (m_bAttemptedServerInfoRead == false && m_bServerInfoBeenRead == false)
            {
                // Set before the read, so the load is tried only once even if it fails.
                m_bAttemptedServerInfoRead = true;

                SetNewFlashingText("Loading today's sound...");

                string wordOne, wordTwo, soundFXfullURL, detailedErrorMess;
                if (SoundWordleCommon_namespace.SoundWordleHelper.Read_soundFXwords_and_soundFXfileName_from_allFileText(out wordOne, out wordTwo,
                                                     out soundFXfullURL, out detailedErrorMess))
                {
                    m_bServerInfoBeenRead = true;
                    
                    // The words must be stored before CreateWordGrid runs, because the grid's
                    // button counts come from their lengths.
                    m_wordLogic.m_soundFXwords[WordLogic.FIRST_WORD] = wordOne;
                    m_wordLogic.m_soundFXwords[WordLogic.SECOND_WORD] = wordTwo;


                    try
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            if(m_audioPlayer.LoadSample(soundFXfullURL))
                                m_bSampleLoadedOK = true;

                            else
                            {
                                SetNewFlashingText("Error loading sample");
                            }
                        });

                        
                    }

                     
                    
                    catch (Exception exc)
                    {
                       updateResultTextBox_inUIthread("unable to load sample: " + exc.ToString());
                    }

                    try
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            CreateWordGrid();

                        });
                         
                        
                        

                        EnableOrDisable_GO_andAnswerEditBox_inUIthread(true);

                        SetNewFlashingText("Enter two words above, then tap 'GO'");


                        // Enables the PLAY handler, the placeholder clearing and the live filling
                        // of the letter grid.
                        m_bFullyInitialized = true;
                    }

                    catch (Exception)
                    {
                        updateResultTextBox_inUIthread("unable to init grid");
                    }
                }
                else
                {
                    SetNewFlashingText(detailedErrorMess);

                }
            }
            
            MainThread.BeginInvokeOnMainThread(() =>
            {
                DrawNewAlternatingText();

            });
            

            // The request flag is cleared before playback is queued, so one click produces a
            // single playback.
            if(m_bShouldPlaySampleInGUIthread)
            {
                m_bShouldPlaySampleInGUIthread = false;

                try
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                           m_audioPlayer.PlaySample();

                           buttonPlaySound.TextColor = Color.White;
                    });
                   
                }

                catch(Exception exc)
                {   
                    updateResultTextBox_inUIthread("sample error 2: " + exc.ToString());
                }


            }


            // Runs on every tick but only acts while a reveal is armed and its throttle interval
            // has passed.
            DoRevealAnswerSwipe();


            if(m_bShouldShowFinal_comeBackTomorrowText)
            {
                if(DateTime.Now >= m_timeWhenShouldShow_comeBackTomorrowText)
                {
                    updateResultTextBox_inUIthread("There'll be another puzzle tomorrow!");

                    m_bShouldShowFinal_comeBackTomorrowText = false;
                }
            }

        }






    }
}
