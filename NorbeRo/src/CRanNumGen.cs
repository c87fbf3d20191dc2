namespace NorbeRo
{
    // this class is to mimic the numbers from QPro's random number generator
    public class CRanNumGen
    {
        protected int m_seed = -99;
        protected int m_modulus = 101;
        protected int m_internal = 1;

        public CRanNumGen()
        { }

        /// <summary>
        /// Negative seeds are made positive. Seeds whose decimal digits include 1 or 2 use modulus
        /// 103, others 101; the state starts at (1 + seed) % modulus.
        /// </summary>
        public CRanNumGen(int val)
        {
            // so far no seed number is > max for an INT
            if (val < 0)
                val = -val;
            else
                Globals.m_junk = 1;

            m_seed = val;

            // if the seed val contains 1's or 2's then we need to adjust our modulus to compensate
            if (DoesNumContainOnesOrTwos(m_seed))
                m_modulus = 103;

            m_internal += m_seed;
            m_internal %= m_modulus;

            if (m_internal < 0)
            {
                Globals.m_junk = 1;
            }
        }

        /// <summary>
        /// Each call multiplies the state by 7 modulo m_modulus and returns it % max, so results
        /// lie in [0, max); max &lt;= 0 returns -99 without advancing. Default-constructed, states
        /// 7, 49, 40 give GetNext(10) = 7, 9, 0. A state of 0 stays 0, e.g. seed 403 gives 404 %
        /// 101 = 0.
        /// </summary>
        public int GetNext(int max)
        {
            if (max <= 0)
                return -99;

            m_internal *= 7;
            m_internal %= m_modulus;

            if (m_internal < 0)
            {
                m_internal = 0;
            }

            return m_internal % (max);
        }

        bool DoesNumContainOnesOrTwos(int val)
        {
            string chars = val.ToString();
            bool bFound = false;

            for (int ii = 0; ii < chars.Length; ii++)
            {
                int c = chars[ii] - '0';

                if (c == 1 || c == 2)
                    bFound = true;
            }

            return bFound;
        }
    }
}
