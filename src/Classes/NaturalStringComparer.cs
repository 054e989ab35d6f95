using System;
using System.Collections.Generic;

namespace pViewer.Classes
{
    /// <summary>
    /// Orders strings the way people count: runs of digits compare by their number, so "p2"
    /// comes before "p10", and the other runs compare without regard to case. Strings that are
    /// still equal after that are ordered ordinally, so this is a total order and List.BinarySearch
    /// finds each element of a list sorted with it.
    /// </summary>
    public class NaturalStringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
                return string.CompareOrdinal(x, y);

            int i = 0;
            int j = 0;
            while (i < x.Length && j < y.Length)
            {
                bool xDigits = isDigit(x[i]);
                bool yDigits = isDigit(y[j]);
                int xStart = i;
                int yStart = j;
                while (i < x.Length && isDigit(x[i]) == xDigits)
                    i++;
                while (j < y.Length && isDigit(y[j]) == yDigits)
                    j++;

                string a = x.Substring(xStart, i - xStart);
                string b = y.Substring(yStart, j - yStart);
                int result;
                if (xDigits && yDigits)
                {
                    // Numbers of any length: fewer digits (after leading zeros) is smaller, and
                    // equally long numbers compare digit by digit.
                    a = a.TrimStart('0');
                    b = b.TrimStart('0');
                    result = a.Length.CompareTo(b.Length);
                    if (result == 0)
                        result = string.CompareOrdinal(a, b);
                }
                else
                {
                    result = string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
                }

                if (result != 0)
                    return result;
            }

            if (i < x.Length)
                return 1;
            if (j < y.Length)
                return -1;
            return string.CompareOrdinal(x, y);
        }

        // Only ASCII digits, so every digit run sorts on the same side of any other run.
        private static bool isDigit(char c)
        {
            return c >= '0' && c <= '9';
        }
    }
}
