/*
 * Splits delimited text into fields. ParseQuoted uses FindUnquoted to skip separators inside
 * double quotes, then strips the quotes with Unquote; ParseString splits on every separator. Quote
 * tracking only checks whether an even number of double quotes precedes a separator.
 */
using System;
using System.Collections.Generic;

namespace ShClasses {

    // Podstawowe narzedzia

    class ShUtil {

        // Znajdz znak separatora w ciagu, ktory nie jest cytowany

        public static int FindUnquoted(char separator, string s) {
            int pos = -1;
            int quotes = 0;

            for (int i = 0; i < s.Length; ++i) {
                char chr = s[i];
                if (chr == '"') {
                    quotes += 1;
                } else if (chr == separator) {
                    // An even count means we are outside quotes. For example, FindUnquoted(',',
                    // "\"a,b\",c") skips index 2 (count 1) and returns 5 (count 2).
                    if (quotes % 2 == 0) {
                        pos = i;
                        break;
                    }
                }
            }

            // Returns -1 when no unquoted separator exists, including for an empty string.
            return pos;
        }

        // Usun cudzyslow z poczatku i konca ciagu

        public static string Unquote(string s) {
            // Removes at most one quote from each end, and the ends are checked independently.
            if (s.StartsWith("\"")) {
                s = s.Substring(1);
            }
            if (s.EndsWith("\"")) {
                s = s.Substring(0, s.Length - 1);
            }
            return s;
        }

        // Parsuj ciag znajac separator, ale tez zwracaj uwage na cudzyslowy

        public static string[] ParseQuoted(string s, char separator) {
            List<string> l = new List<string>();
            for (;;) {
                int pos = FindUnquoted(separator, s);
                if (pos <= -1) {
                    break;
                }
                // The text is trimmed before unquoting so quotes next to spaces are found, and
                // again afterwards for spaces inside them. "\"a,b\", c" yields "a,b" and "c".
                l.Add(Unquote(s.Substring(0, pos).Trim()).Trim());
                s = s.Substring(pos + 1);
            }
            // The remainder is always added, so empty input yields one empty field.
            l.Add(Unquote(s.Trim()).Trim());

            string[] a = new string[l.Count];
            l.CopyTo(a);
            return a;
        }

        // Parsuj ciag znajac tylko separator

        public static string[] ParseString(string s, char separator) {
            List<string> l = new List<string>();
            for (;;) {
                int pos = s.IndexOf(separator);
                if (pos <= -1) {
                    break;
                }
                // Fields are not trimmed and empty ones are kept: "a,,b" gives "a", "" and "b".
                l.Add(s.Substring(0, pos));
                s = s.Substring(pos + 1);
            }
            l.Add(s);

            string[] a = new string[l.Count];
            l.CopyTo(a);
            return a;
        }
    }
}
