/*
 * Stand-in for the MuPDF binding MupdfSharp, written from the calls of CPdfFile: the handles are
 * keys of a table, and the work is done by MuPDF's own mutool program (Debian's mupdf-tools),
 * which gives the page boxes and draws a page at a given resolution.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace MupdfSharp
{
   /// <summary>The bounds of a page, in points (1/72 inch).</summary>
   public struct Rectangle
   {
      public float Left, Top, Right, Bottom;
   }

   public static class NativeMethodsPdf
   {
      private static readonly Dictionary<IntPtr, object> m_oHandles = new Dictionary<IntPtr, object>();
      private static int m_iNext;
      private static bool? m_bMutool;

      private class Document
      {
         public string Path;
         public List<Rectangle> Pages = new List<Rectangle>();
      }

      private class Page
      {
         public Document Document;
         public int Index;
      }

      private static IntPtr Add(object pObject)
      {
         lock (m_oHandles)
         {
            IntPtr lHandle = new IntPtr(++m_iNext);
            m_oHandles[lHandle] = pObject;
            return lHandle;
         }
      }

      private static T Get<T>(IntPtr pHandle) where T : class
      {
         lock (m_oHandles)
         {
            object lObject;
            if (!m_oHandles.TryGetValue(pHandle, out lObject) || !(lObject is T))
               throw new ArgumentException("Invalid handle");
            return (T)lObject;
         }
      }

      private static void Free(IntPtr pHandle)
      {
         lock (m_oHandles)
            m_oHandles.Remove(pHandle);
      }

      /// <summary>Throws when MuPDF (mutool) can't be run.</summary>
      public static IntPtr NewContext()
      {
         if (m_bMutool == null)
         {
            try
            {
               Stubs.Run.Program("mutool", "-v");
               m_bMutool = true;
            }
            catch (Exception)
            {
               m_bMutool = false;
            }
         }
         if (m_bMutool == false)
            throw new DllNotFoundException("mutool");
         return Add("context");
      }

      public static IntPtr OpenFile(IntPtr pContext, string pPath)
      {
         Get<string>(pContext);
         if (!System.IO.File.Exists(pPath))
            throw new System.IO.FileNotFoundException(pPath);
         return Add(pPath);
      }

      public static IntPtr OpenDocumentStream(IntPtr pContext, IntPtr pStream)
      {
         Document lDoc = new Document { Path = Get<string>(pStream) };
         string lPages = Encoding.UTF8.GetString(Stubs.Run.Program("mutool", "pages", lDoc.Path));
         foreach (Match lMatch in Regex.Matches(lPages, "<MediaBox l=\"([-0-9.]+)\" b=\"([-0-9.]+)\" r=\"([-0-9.]+)\" t=\"([-0-9.]+)\""))
         {
            Func<int, float> lValue = i => float.Parse(lMatch.Groups[i].Value, CultureInfo.InvariantCulture);
            lDoc.Pages.Add(new Rectangle { Left = lValue(1), Top = lValue(2), Right = lValue(3), Bottom = lValue(4) });
         }
         return Add(lDoc);
      }

      public static int CountPages(IntPtr pDocument)
      {
         return Get<Document>(pDocument).Pages.Count;
      }

      public static IntPtr LoadPage(IntPtr pDocument, int pIndex)
      {
         Document lDoc = Get<Document>(pDocument);
         if (pIndex < 0 || pIndex >= lDoc.Pages.Count)
            throw new ArgumentOutOfRangeException("pIndex");
         return Add(new Page { Document = lDoc, Index = pIndex });
      }

      public static void BoundPage(IntPtr pDocument, IntPtr pPage, ref Rectangle pBounds)
      {
         Page lPage = Get<Page>(pPage);
         // The bounds are the page's MediaBox exactly as mutool pages prints it. MuPDF's own page
         // bounds intersect the MediaBox with the CropBox and apply the page rotation, so a
         // cropped or rotated page can come out with a different size here than with the real
         // library.
         pBounds = lPage.Document.Pages[lPage.Index];
      }

      /// <summary>The page drawn at <paramref name="pZoom"/> times its size in points, turned by
      /// <paramref name="pRotate"/> degrees, as the bytes of a PNG file.</summary>
      public static byte[] DrawPage(IntPtr pContext, IntPtr pPage, float pZoom, int pRotate)
      {
         Get<string>(pContext);
         Page lPage = Get<Page>(pPage);
         return Stubs.Run.Program("mutool", "draw", "-q", "-F", "png", "-o", "-", "-r", (pZoom * 72).ToString(CultureInfo.InvariantCulture),
            "-R", pRotate.ToString(), lPage.Document.Path, (lPage.Index + 1).ToString());
      }

      public static void FreePage(IntPtr pDocument, IntPtr pPage) { Free(pPage); }

      public static void CloseDocument(IntPtr pDocument) { Free(pDocument); }

      public static void CloseStream(IntPtr pStream) { Free(pStream); }

      public static void FreeContext(IntPtr pContext) { Free(pContext); }
   }
}
