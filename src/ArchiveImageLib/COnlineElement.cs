/*
 * Groups six strings, named after next-image, next-chapter, image and name bounds, that COnline
 * fetches by OnlineTag through getOnlineElement.
 */
using System;

namespace ArchiveImageLib
{
    class COnlineElement
    {
        public enum OnlineTag { MREADER, MFOX};

        internal String tagNextImage;
        internal String tagNextChapter;
        internal String tagImageStart;
        internal String tagImageEnd;
        internal String tagNameStart;
        internal String tagNameEnd;

        /// <summary>
        /// Stores the six strings as given, in parameter order, without checks.
        /// </summary>
        internal COnlineElement(String aTagNextImage, String aTagNextChapter, String aTagImageStart, String aTagImageEnd,
            String aTagNameStart, String aTagNameEnd)
        {
            tagNextImage = aTagNextImage;
            tagNextChapter = aTagNextChapter;
            tagImageStart = aTagImageStart;
            tagImageEnd = aTagImageEnd;
            tagNameStart = aTagNameStart;
            tagNameEnd = aTagNameEnd;
        }

        /// <summary>
        /// Builds a fresh element on every call, so no two callers share one. An int cast to a
        /// value outside the two cases falls through and yields null.
        /// </summary>
        internal static COnlineElement getOnlineElement(OnlineTag aTag)
        {
            switch (aTag)
            {
                case OnlineTag.MREADER:
                    return new COnlineElement("", "", "", "","","");
                case OnlineTag.MFOX:
                    return new COnlineElement("", "", "","", "","");
            }
            return null;
        }


    }
}
