/*
 * Extracts a native DLL embedded in an assembly's manifest resources, writes it under the given
 * name in the TEMP folder and loads it into the process. Returns the written path, or an empty
 * string when the resource is missing, the write fails or LoadLibrary returns a null handle.
 */
using System;
using System.Reflection;
using System.IO;


namespace ArchiveImageLib
{
    //****************************
    //
    //****************************
    public static class CommonUtils
    {
        //***********************************************
        //
        //***********************************************
        public static string LoadUnmanagedLibraryFromResource(Assembly assembly, string libraryResourceName, string libraryName)
        {
            string FichierTemporaire = string.Empty;

            try
            {
                // An unknown resource name yields a null stream; the exception that follows is
                // caught below.
                using (Stream dllStreamToLoad = assembly.GetManifestResourceStream(libraryResourceName))
                {
                    byte[] dllAsByteArray = new BinaryReader(dllStreamToLoad).ReadBytes((int)dllStreamToLoad.Length);

                    // File.WriteAllBytes replaces any existing file with this name.
                    FichierTemporaire = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), libraryName);
                    File.WriteAllBytes(FichierTemporaire, dllAsByteArray);
                    if (NativeMethods.LoadLibrary(FichierTemporaire) == IntPtr.Zero)
                        FichierTemporaire = string.Empty;
                }
            }
            catch (Exception)
            {
                // La dll n'a pas pu etre chargée
                FichierTemporaire = string.Empty;
            }
            return (FichierTemporaire);
        }
    }

}
