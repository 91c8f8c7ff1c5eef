/*
 * Part of the stand-ins in stubs/: runs one of Debian's programs (mutool, gs) and returns what it
 * writes on its standard output; throws when the program can't be started or fails.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Stubs
{
   internal static class Run
   {
      internal static byte[] Program(string pProgram, params string[] pArgs)
      {
         ProcessStartInfo lInfo = new ProcessStartInfo(pProgram, "\"" + string.Join("\" \"", pArgs) + "\"");
         lInfo.UseShellExecute = false;
         lInfo.RedirectStandardOutput = true;
         lInfo.RedirectStandardError = true;
         using (Process lProcess = Process.Start(lInfo))
         {
            lProcess.ErrorDataReceived += (s, e) => { };
            lProcess.BeginErrorReadLine();
            MemoryStream lOut = new MemoryStream();
            lProcess.StandardOutput.BaseStream.CopyTo(lOut);
            lProcess.WaitForExit();
            if (lProcess.ExitCode != 0)
               throw new InvalidOperationException(pProgram + " failed (" + lProcess.ExitCode + ")");
            return lOut.ToArray();
         }
      }
   }
}
