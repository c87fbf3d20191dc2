/*
 * An int list whose logical size m_listSize is kept apart from its storage, so Clear only resets
 * the size and later Adds overwrite old slots instead of growing the list. GetNth indexes the
 * storage directly, so after Clear it can return values stored before it.
 */
using System.Collections.Generic;

namespace NorbeRo
{

    public class INTLIST
    {
        protected List<int> m_intList;
        protected int m_listSize = -99;

        public INTLIST()
        {
            m_intList = new List<int>();
            m_listSize = 0;
        }

        public void Clear()
        {
            m_listSize = 0;
        }

        public void Add(int val)
        {
            if (m_listSize > m_intList.Count)
            {
                Globals.m_junk = 1;
                return;

            }
            else if (m_listSize == m_intList.Count)
            {
                m_intList.Add(val);
                m_listSize++;
            }
            else
            {
                // else there is already an int stored at this index so overwrite it
                m_intList[m_listSize] = val;
                m_listSize++;
            }
        }

        public int GetNth(int index)
        {
            return m_intList[index];
        }
    }
}
