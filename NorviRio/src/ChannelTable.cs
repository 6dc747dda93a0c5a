namespace NorviRio
{
    /// <summary>
    /// Exposes a channel table to the viewer interface by forwarding every call to a
    /// ChannelTableWrapper. Bands are addressed by zero-based index, as GetCSVData walks them from
    /// 0 to NofBands - 1.
    /// </summary>
    public class ChannelTable : InstrumentViewInterface.iChannelTable
    {
        private ChannelTableWrapper _channelTable = new ChannelTableWrapper();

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
        /// Creates a new band and adds it to the end of all bands. 
        /// </summary>
        public int CreateBand()
        {
            return (_channelTable.CreateBand());
        }


        /// <summary>
        /// Creates a new band and inserts it before the band nr given
        /// </summary>
        public int CreateBandBefore(int BandNr)
        {
            return (_channelTable.CreateBandBefore(BandNr));
        }

        /// <summary>
        /// Creates a new band and inserts it behind the band nr give
        /// </summary>
        public int CreateBandBehind(int BandNr)
        {
            return (_channelTable.CreateBandBehind(BandNr));
        }

        /// <summary>
        /// Deletes the Band given
        /// </summary>
        public void DeleteBand(int BandNr)
        {
            _channelTable.DeleteBand(BandNr);
        }

        /// <summary>
        /// Deletes all bands
        /// </summary>
        public void DeleteAllBands()
        {
            _channelTable.DeleteAllBands();
        }

        public int MaxNofBands
        {
            get { return (_channelTable.GetMaxNofBands()); }
        }
        public int NofBands
        {
            get { return (_channelTable.GetNofBands()); }
        }

        /// <summary>
        /// Sets the band name for the specified band. 
        /// </summary>
        public void SetBandName(int BandNr, string Name)
        {
            _channelTable.SetBandName(BandNr, Name);
        }

        /// <summary>
        /// Returns the band name of the given band
        /// </summary>
        public string GetBandName(int BandNr)
        {
            return(_channelTable.GetBandName(BandNr));
        }

        /// <summary>
        /// Sets the first channel nr of the given band 
        /// </summary>
        public void SetFirstChannelNr(int BandNr, int FirstChannelNr)
        {
            _channelTable.SetFirstChannelNr(BandNr, FirstChannelNr);
        }


        /// <summary>
        /// Gets the first channel nr of the specified band 
        /// </summary>
        public int GetFirstChannelNr(int BandNr)
        {
            return (_channelTable.GetFirstChannelNr(BandNr));
        }

        public void SetNofChannels(int BandNr, int NofChannels)
        {
            _channelTable.SetNofChannels(BandNr, NofChannels);
        }
 
        public int GetNofChannels(int BandNr)
        {
            return(_channelTable.GetNofChannels(BandNr));
        }

        public void SetFirstCenterFrequency(int BandNr, double FirstCenterFreq)
        {
            _channelTable.SetFirstCenterFrequency(BandNr, FirstCenterFreq);
        }

        public double GetFirstCenterFrequency(int BandNr)
        {
            return (_channelTable.GetFirstCenterFrequency(BandNr));
        }

        public void SetChannelSpacing(int BandNr, double ChannelSpacing)
        {
            _channelTable.SetChannelSpacing(BandNr, ChannelSpacing);
        }

        public double GetChannelSpacing(int BandNr)
        {
            return (_channelTable.GetChannelSpacing(BandNr));
        }

        /// <summary>
        /// Builds two header lines (name, description) followed by one line per band: one-based
        /// index, name, first channel, first center frequency, channel count, spacing. For a table
        /// with two bands the result has four lines.
        /// </summary>
        public string GetCSVData()
        {
            // Name and description are inserted as is, so a comma or line break inside them adds
            // fields or lines to the CSV.
            System.Text.StringBuilder table = new System.Text.StringBuilder(string.Format("Channel Table Name,{0}{2}Description,{1}{2}", TableName, TableDescription, System.Environment.NewLine));
            for (int i = 0; i < NofBands; ++i)
            {
                // Values after the band name are joined by ", " with a space, unlike the header
                // lines, and are formatted with the invariant culture, so a decimal comma cannot
                // split a frequency or spacing field.
                table.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}, {2}, {3}, {4}, {5}", i + 1, GetBandName(i), GetFirstChannelNr(i), GetFirstCenterFrequency(i),GetNofChannels(i), GetChannelSpacing(i)));
                // No line break follows the last band, so the text never ends in a newline. With
                // zero bands only the two header lines remain, with the second line's break still
                // at the end.
                if (i < NofBands - 1)
                    table.AppendLine();
            }
            return table.ToString(); ;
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

        /// <summary>
        /// The channel number upper bound comes from the wrapper's constants, while the lower bound
        /// below is fixed at 1.
        /// </summary>
        public uint MaxChannelNr()
        {
            return OslConstantsWrapper.MaxChannelNr();
        }

        public int MinChannelNr()
        {
            return 1;
        }
        /// <summary>
        /// Fixed limits for the first center frequency and the spacing. The spacing may be
        /// negative, down to -200000, so channel frequencies may descend with channel number.
        /// </summary>
        public uint MaxFirstChFreq()
        {
            return 200000;
        }
        public int MinFirstChFreq()
        {
            return 0;
        }
        public uint MaxSpacing()
        {
            return 200000;
        }
        public int MinSpacing()
        {
            return -200000;
        }
    }
}
