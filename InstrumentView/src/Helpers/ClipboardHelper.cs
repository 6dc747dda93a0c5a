using System;
using System.Collections.Generic;
using System.Windows;

namespace InstrumentView.Helpers
{
    public static class ClipboardHelper
    {
        /// <summary>
        /// Reads the clipboard's text as a table: one entry per line, the cells of a line split at
        /// tabs (as spreadsheets copy them). A trailing empty line is dropped.
        /// </summary>
        public static List<string[]> ParseClipboardData()
        {
            var rows = new List<string[]>();
            if (!Clipboard.ContainsText())
                return rows;
            var lines = Clipboard.GetText().Replace("\r\n", "\n").Split('\n');
            int count = lines.Length;
            if (count > 0 && lines[count - 1].Length == 0)
                count--;
            for (int i = 0; i < count; i++)
                rows.Add(lines[i].Split('\t'));
            return rows;
        }
    }
}
