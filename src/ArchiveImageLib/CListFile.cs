/*
 * Abstract page list with a cursor. Index selects the current page, the navigation methods move it
 * and return the image found there, and VolumeSuivant gives the path of the next volume to open.
 * UseFreeImage is a flag that subclasses may hand to their image loader.
 */
using System;
using System.Drawing;

namespace ArchiveImageLib
{
    public abstract class CListFile
    {
        public bool UseFreeImage = false;

        public abstract void Clear();
        public abstract void Close();

        public abstract Image ImageSuivante();
        public abstract Image ImagePrecedente();
        public abstract Image ImageCourante();
        public abstract Image ImageDebut();
        public abstract Image ImageFin();
        public abstract Image ImageCouverture();
        public abstract string VolumeSuivant();
        public abstract int Count { get; }
        public abstract long Length { get; }
        public abstract int Index { get; set; }
        public abstract string Name { get; }
        public abstract string FullName { get; }

        public bool IsLastImage
        {
            // Also true for an empty list, since 0 >= -1.
            get { return Index >= (Count - 1); }
        }

        public abstract long LengthImage(int pIndice_E);
        public abstract Image Image(int pIndice_E);
        public abstract string VolumeName { get; }
    }
}
