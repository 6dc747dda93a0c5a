/*
 * Exposes a channel table of frequency bands through the iChannelTable interface by forwarding
 * each call to one private ChannelTableWrapper. It also adds a CSV export built from the forwarded
 * getters. Band and channel numbers are passed to the wrapper unchanged, so their valid range is
 * whatever the wrapper accepts; IsValidBandNr and IsValidChannelNr can check a number first.
 */
using System;
using System.Text;
using System.Globalization;

namespace NorviRio
{
    public class cChannelTable : InstrumentViewInterface.iChannelTable
    {
        public void Clear()
        {
            _channelTable.Clear();
        }

        public string TableName
        {
            get { return _channelTable.GetTableName(); }
            set { _channelTable.SetTableName(value); }
        }

        public string TableDescription
        {
            get { return _channelTable.GetTableDescription(); }
            set { _channelTable.SetTableDescription(value); }
        }

        /// <summary>
        /// Returns the wrapper's integer result unchanged; no checks are done here.
        /// </summary>
        public int CreateBand()
        {
            return _channelTable.CreateBand();
        }

        public int CreateBandBefore(int BandNr)
        {
            return _channelTable.CreateBandBefore(BandNr);
        }

        public int CreateBandBehind(int BandNr)
        {
            return _channelTable.CreateBandBehind(BandNr);
        }

        public void DeleteBand(int BandNr)
        {
            _channelTable.DeleteBand(BandNr);
        }

        public void DeleteAllBands()
        {
            _channelTable.DeleteAllBands();
        }

        public int MaxNofBands
        {
            get { return _channelTable.GetMaxNofBands(); }
        }

        public int NofBands
        {
            get { return _channelTable.GetNofBands(); }
        }

        public void SetBandName(int BandNr, string Name)
        {
            _channelTable.SetBandName(BandNr, Name);
        }

        public string GetBandName(int BandNr)
        {
            return _channelTable.GetBandName(BandNr);
        }

        public void SetFirstChannelNr(int BandNr, int FirstChannelNr)
        {
            _channelTable.SetFirstChannelNr(BandNr, FirstChannelNr);
        }

        public int GetFirstChannelNr(int BandNr)
        {
            return _channelTable.GetFirstChannelNr(BandNr);
        }

        public void SetNofChannels(int BandNr, int NofChannels)
        {
            _channelTable.SetNofChannels(BandNr, NofChannels);
        }

        public int GetNofChannels(int BandNr)
        {
            return _channelTable.GetNofChannels(BandNr);
        }

        public void SetFirstCenterFrequency(int BandNr, double FirstCenterFreq)
        {
            _channelTable.SetFirstCenterFrequency(BandNr, FirstCenterFreq);
        }

        public double GetFirstCenterFrequency(int BandNr)
        {
            return _channelTable.GetFirstCenterFrequency(BandNr);
        }

        public void SetChannelSpacing(int BandNr, double ChannelSpacing)
        {
            _channelTable.SetChannelSpacing(BandNr, ChannelSpacing);
        }

        public double GetChannelSpacing(int BandNr)
        {
            return _channelTable.GetChannelSpacing(BandNr);
        }

        /// <summary>
        /// Builds two header lines holding the table name and description, then one line per band.
        /// Each band line holds its number, name, first channel number, first center frequency,
        /// channel count and spacing.
        /// </summary>
        public string GetCSVData()
        {
            StringBuilder sb = new StringBuilder(String.Format("Channel Table Name,{0}{2}Description,{1}{2}", TableName, TableDescription, Environment.NewLine));
            // Band indexes passed to the getters are 0-based, while the printed number is i + 1,
            // so the first band prints as 1.
            for (int i = 0; i < NofBands; i++)
            {
                // The invariant culture keeps a dot as the decimal separator, so commas only ever
                // separate fields.
                sb.Append(
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "{0},{1}, {2}, {3}, {4}, {5}",
                            i + 1,
                            CsvField(GetBandName(i)),
                            GetFirstChannelNr(i),
                            GetFirstCenterFrequency(i),
                            GetNofChannels(i),
                            GetChannelSpacing(i)));
                // There is no line break after the last band. A table with no bands yields only
                // the two header lines, the second ending in a newline.
                if (i < NofBands - 1)
                    sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Quotes a field only when it holds a comma, quote or line break, and doubles any inner
        /// quotes: a"b becomes "a""b". Null and plain text are returned as they are.
        /// </summary>
        private static string CsvField(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        public void Sort()
        {
            _channelTable.Sort();
        }

        public void FrequencyBasedSort()
        {
            _channelTable.FrequencyBasedSort();
        }

        public bool IsInterleaved()
        {
            return _channelTable.IsInterleaved();
        }

        public void Verify()
        {
            _channelTable.Verify();
        }

        public bool Check()
        {
            return _channelTable.Check();
        }

        public bool IsValidBandNr(int BandNr)
        {
            return _channelTable.IsValidBandNr(BandNr);
        }

        public bool IsValidChannelNr(int ChannelNr)
        {
            return _channelTable.IsValidChannelNr(ChannelNr);
        }

        public void Save(string FileName)
        {
            _channelTable.Save(FileName);
        }

        public void Load(string FileName)
        {
            _channelTable.Load(FileName);
        }

        /// <summary>
        /// The three length limits come from static wrapper calls, so they are the same for every
        /// instance.
        /// </summary>
        public uint MaxDescriptionLength
        {
            get { return ChannelTableWrapper.GetMaxDescriptionLength(); }
        }

        public uint MaxNameLength
        {
            get { return ChannelTableWrapper.GetMaxNameLength(); }
        }

        public uint MaxBandNameLength
        {
            get { return ChannelTableWrapper.GetMaxBandNameLength(); }
        }

        #region Private data members
        /// <summary>
        /// Each instance owns its own wrapper, created with the object, and every forwarding member
        /// acts on this one table.
        /// </summary>
        private ChannelTableWrapper _channelTable = new ChannelTableWrapper();
        #endregion
    }
}
