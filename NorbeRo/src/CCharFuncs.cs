namespace NorbeRo
{
    public static class CCharFuncs
    {
        /// <summary>
        /// Culture-independent, so 'i' always gives 'I'.
        /// </summary>
        public static char ToUpperCaseChar(char theChar)
        {
            return char.ToUpperInvariant(theChar);
        }
    }
}
