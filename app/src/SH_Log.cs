/*
 * Writes a plain text log file. Clear creates or truncates the file, and each Log call opens it
 * for appending, writes one line and closes it again, so no handle stays open between calls.
 * Errors are printed to the console with an ERROR prefix instead of being thrown to the caller.
 */
using System;
using System.IO;

namespace app
{
    class SH_Log
    {
        public string path;

        FileInfo fi;

        public SH_Log(string path)
        {
            this.path = path;
            fi = new FileInfo(path);
        }

        public void Clear()
        {
            try
            {
                FileStream fs = fi.Create();
                fs.Close();
            }
            catch (IOException e)
            {
                 Console.WriteLine("ERROR: "+e.Message);

            }
            catch (UnauthorizedAccessException e)
            {
                 Console.WriteLine("ERROR: "+e.Message);
            }
            catch (Exception e)
            {
                 Console.WriteLine("ERROR: "+e.Message);
            }
        }

        public void Log(String line)
        {
            try
            {
                // A failure here loses only this line; later calls try again.
                StreamWriter sw = fi.AppendText();
                sw.WriteLine(line);
                sw.Close();
            }
            catch (IOException e)
            {
                 Console.WriteLine("ERROR: "+e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                 Console.WriteLine("ERROR: "+e.Message);
            }
            catch (Exception e)
            {
                 Console.WriteLine("ERROR: "+e.Message);
            }
        }

        public void Log(String line, int toScreen)
        {
            Log(line);

            // Any nonzero value also echoes the line to the console after it has been written to
            // the file.
            if (toScreen != 0)
            {
                Console.WriteLine(line);
            }
        }
    }
}
