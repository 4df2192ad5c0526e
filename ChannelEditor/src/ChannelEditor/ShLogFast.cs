/*
 * Appends text lines to one log file through a single StreamWriter opened on first use. Log opens
 * the writer in append mode whenever isClosed is set; Close and Clear release it, and the next Log
 * call opens it again. Calls may therefore come in any order.
 */
using System;
using System.IO;

namespace ChannelEditor {

    // Szybki zapis do pliku logu

    public class ShLogFast {
        public string path;
        private FileInfo fi;
        private StreamWriter sw;
        /// <summary>
        /// Starts true so the first Log call opens the writer; Close and Clear set it back to force
        /// a reopen.
        /// </summary>
        private bool isClosed = true;

        public ShLogFast(string path) {
            this.path = path;
            fi = new FileInfo(path);
        }

        // Zamknij i usun plik logu

        public void Clear() {
            try {
                // When no writer was ever opened, the file is neither closed nor deleted.
                if (sw != null) {
                    sw.Close();
                    isClosed = true;
                    // The writer is closed first so its open handle is released before deletion.
                    File.Delete(path);
                }
            } catch (IOException) {
                Console.WriteLine("ShLogFast.clear(): Cannot open log file: " + path);
            } catch (UnauthorizedAccessException) {
                Console.WriteLine("ShLogFast.clear(): Cannot access log file " + path);
            }
        }

        public void Close() {
            if (sw != null) {
                sw.Close();
                isClosed = true;
            }
        }

        // Dopisz linie do pliku logu

        public void Log(string line) {
            try {
                if (isClosed || sw == null) {
                    sw = fi.AppendText();
                    isClosed = false;
                }
                sw.WriteLine(line);
                // Flushing after every line puts each entry in the file before Log returns.
                sw.Flush();
            } catch (IOException) {
                Console.WriteLine("ShLogFast.log(): Cannot open log file for writing: " + path);
            } catch (UnauthorizedAccessException) {
                Console.WriteLine("ShLogFast.log(): Cannot access log file for writing: " + path);
            }
        }

        // Dopisz linie do pliku logu i opcjonalnie wypisz na ekran

        public void Log(string line, int toScreen) {
            Log(line);
            if (toScreen != 0) {
                Console.WriteLine(line);
            }
        }
    }
}
