using System;
using System.Collections.Generic;

namespace NorbeRo
{
    /// <summary>
    /// m_colVal defaults to -99 and is copied along with the times.
    /// </summary>
    public class CTimeRange
    {
        public DateTime m_startTime = new DateTime(0);
        public DateTime m_endTime = new DateTime(0);
        public int m_colVal = -99;

        public CTimeRange()
        { }

        public CTimeRange(DateTime startTime, DateTime endTime)
        {
            m_startTime = startTime;
            m_endTime = endTime;
        }

        public CTimeRange(DateTime startTime, DateTime endTime, int colVal)
        {
            m_startTime = startTime;
            m_endTime = endTime;
            m_colVal = colVal;
        }

        public CTimeRange(CTimeRange src)
        {
            CopyFromSrc(src);
        }

        public void CopyFromSrc(CTimeRange src)
        {
            m_startTime = src.m_startTime;
            m_endTime = src.m_endTime;
            m_colVal = src.m_colVal;
        }

        /// <summary>
        /// Each range is copied into a new object. The lock only excludes other code that locks the
        /// same list instance.
        /// </summary>
        public static List<CTimeRange> CopyFromTimeRangeList(List<CTimeRange> srcList)
        {
            lock (srcList)
            {
                List<CTimeRange> ranges = new List<CTimeRange>();

                for (int zz = 0; zz < srcList.Count; zz++)
                {
                    CTimeRange src = srcList[zz];
                    ranges.Add(new CTimeRange(src));
                }

                return ranges;
            }
        }

        /// <summary>
        /// Negative when the end precedes the start.
        /// </summary>
        public TimeSpan GetTimespan()
        {
            return m_endTime - m_startTime;
        }

        /// <summary>
        /// 
        /// Overlap	                              rangeA	                  rangeB	                            
        ///chk1		                             if (rangeA's endTime <= rangeB's startTime)			
        ///			                             return zero						
        ///											chk2
        ///											if (rangeB's endTime <= rangeA's startTime)
        ///											return zero
        ///chk3		
        ///if (rangeB's start >= rangeA's start && 
        ///rangeB's end <= rangeA's end)				
        ///												
        ///return			                       rangeB's end - rangeB's start					
        ///chk4		
        ///if (rangeA's start >= rangeB's start 
        ///AND rangeA's end <= rangeB's end)				
        ///											    
        ///return			                                                    rangeA's end - rangeA's start		
        ///						
        ///chk5		
        ///if (rangeA's start > rangeB's start && 
        ///rangeA's end > rangeB's end)					
        ///												
        ///         return			                       rangeB's end - rangeA's start						
        ///chk6		
        ///if (rangeB's start > rangeA's start && rangeB's 
        ///end > rangeA's end)					
        ///												
        ///         return			                       rangeA's end - rangeB's start						
        ///						
        ///final default return zero one example of this is:	
        ///A		-------------------------
        ///B	                                    xxxxxxxxxxxxx
        ///		
        ///A		                                                                    --------------
        ///B	                                           xxxxxxxxx
        ///		
        ///A	                                                      ----------------------
        ///B	                                                                xxxxxxxxx
        /// </summary>
        /// <param name="rangeA"></param>
        /// <param name="rangeB"></param>
        /// <returns></returns>
        public static TimeSpan GetOverlapBetweenTimeRanges(CTimeRange rangeA, CTimeRange rangeB)
        {
            // Ranges that only touch, A ending where B starts, overlap by zero.
            if (rangeA.m_endTime <= rangeB.m_startTime)
                return new TimeSpan(0);

            if (rangeB.m_endTime <= rangeA.m_startTime)
                return new TimeSpan(0);

            // Equal starts or equal ends are caught by these two containment checks, so the strict
            // comparisons below see only partial overlaps.
            if (rangeB.m_startTime >= rangeA.m_startTime &&
               rangeB.m_endTime <= rangeA.m_endTime)
                return rangeB.m_endTime - rangeB.m_startTime;

            if (rangeA.m_startTime >= rangeB.m_startTime &&
               rangeA.m_endTime <= rangeB.m_endTime)
                return rangeA.m_endTime - rangeA.m_startTime;

            // B starts first and A ends last; the overlap runs from A's start to B's end.
            if (rangeA.m_startTime > rangeB.m_startTime &&
                rangeA.m_endTime > rangeB.m_endTime)
                return rangeB.m_endTime - rangeA.m_startTime;

            // Example: A 10:00 to 12:00 and B 11:00 to 13:00 overlap by 12:00 - 11:00 = 1 hour.
            if (rangeB.m_startTime > rangeA.m_startTime &&
               rangeB.m_endTime > rangeA.m_endTime)
                return rangeA.m_endTime - rangeB.m_startTime;

            return new TimeSpan(0);
        }
    }
}
