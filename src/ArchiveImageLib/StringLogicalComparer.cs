/*
 * Natural order of file names, as the pages of a comic book expect: runs of digits compare as
 * numbers and letters without regard to case, so page2 comes before page10. Default serves
 * Array.Sort over strings, FileInfo and DirectoryInfo (by their names).
 */
using System;
using System.Collections;
using System.IO;

namespace ArchiveImageLib
{
    public class StringLogicalComparer : IComparer
    {
        public static readonly IComparer Default = new StringLogicalComparer();

        public int Compare(object x, object y)
        {
            FileSystemInfo fx = x as FileSystemInfo, fy = y as FileSystemInfo;
            return Compare(fx != null ? fx.Name : (string)x, fy != null ? fy.Name : (string)y);
        }

        public static int Compare(string s1, string s2)
        {
            if (s1 == null || s2 == null)
                return (s1 == null ? 0 : 1) - (s2 == null ? 0 : 1);
            int i = 0, j = 0;
            while (i < s1.Length && j < s2.Length)
            {
                if (char.IsDigit(s1[i]) && char.IsDigit(s2[j]))
                {
                    int start1 = i, start2 = j;
                    while (i < s1.Length && char.IsDigit(s1[i])) i++;
                    while (j < s2.Length && char.IsDigit(s2[j])) j++;
                    string n1 = s1.Substring(start1, i - start1).TrimStart('0');
                    string n2 = s2.Substring(start2, j - start2).TrimStart('0');
                    int c = n1.Length != n2.Length ? n1.Length - n2.Length : string.CompareOrdinal(n1, n2);
                    if (c != 0)
                        return c;
                }
                else
                {
                    int c = char.ToUpperInvariant(s1[i]).CompareTo(char.ToUpperInvariant(s2[j]));
                    if (c != 0)
                        return c;
                    i++;
                    j++;
                }
            }
            return (s1.Length - i) - (s2.Length - j);
        }
    }
}
