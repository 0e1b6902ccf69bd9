/*
 * Orders strings ordinally while ignoring case, so "apple" against "Apple" gives 0, and null sorts
 * before any string.
 */
using System;
using System.Collections.Generic;

namespace SolsaNo.Helpers
{
    public class CaseInsensetiveComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return String.Compare(x, y, StringComparison.OrdinalIgnoreCase);
        }
    }
}
