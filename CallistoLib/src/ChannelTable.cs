/*
 * Gives the instrument view a channel table by forwarding each call to a channel table wrapper
 * owned by the instance. Bands are addressed by number, and each band holds a name, a first
 * channel number, a channel count, a first center frequency and a channel spacing. Band numbers
 * are passed through unchanged, and IsValidBandNr can check one before use. The allowed ranges for
 * channel numbers, first frequency and spacing are fixed constants, except the maximum channel
 * number, which comes from the wrapper.
 */
namespace CallistoLib
{
    using InstrumentViewInterface;
    using System;

    public class ChannelTable : iChannelTable
    {
        /// <summary>
        /// Each table starts with its own new wrapper, so separate instances never share bands.
        /// </summary>
        private ChannelTableWrapper _channelTable = new ChannelTableWrapper();

        public void Clear()
        {
            _channelTable.Clear();
        }

        public string TableName
        {
            get
            {
                return _channelTable.GetTableName();
            }
            set
            {
                _channelTable.SetTableName(value);
            }
        }

        public string TableDescription
        {
            get
            {
                return _channelTable.GetTableDescription();
            }
            set
            {
                _channelTable.SetTableDescription(value);
            }
        }

        /// <summary>
        /// Returns the band number the wrapper assigns to the new band; the Before and Behind
        /// variants place it relative to an existing band number.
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
            get
            {
                return _channelTable.GetMaxNofBands();
            } 
        }

        public int NofBands 
        { 
            get
            {
                return _channelTable.GetNofBands();
            } 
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
        /// CSV export is not available here and always throws NotSupportedException.
        /// </summary>
        public string GetCSVData()
        {
            throw new NotSupportedException();
        }

        public void Sort() { _channelTable.Sort(); }
        public void FrequencyBasedSort() { _channelTable.FrequencyBasedSort(); }
        public bool IsInterleaved() { return _channelTable.IsInterleaved(); }
        public void Verify() { _channelTable.Verify(); }
        public bool Check() { return _channelTable.Check(); }

        public bool IsValidBandNr(int BandNr) { return _channelTable.IsValidBandNr(BandNr); }
        public bool IsValidChannelNr(int ChannelNr) { return _channelTable.IsValidChannelNr(ChannelNr); }

        public void Save(string FileName) { _channelTable.Save(FileName); }
        public void Load(string FileName) { _channelTable.Load(FileName); }

        /// <summary>
        /// The wrapper's integer limits are cast to uint for the interface.
        /// </summary>
        public uint MaxDescriptionLength { get { return (uint)ChannelTableWrapper.GetMaxDescriptionLength(); } }
        public uint MaxNameLength { get { return (uint)ChannelTableWrapper.GetMaxNameLength(); } }
        public uint MaxBandNameLength { get { return (uint)ChannelTableWrapper.GetMaxBandNameLength(); } }

        public uint MaxChannelNr() { return (uint)OslConstantsWrapper.MaxChannelNr(); }
        /// <summary>
        /// Channel numbers start at 1, and the upper limit comes from the wrapper's constants.
        /// </summary>
        public int MinChannelNr() { return 1; }
        public uint MaxFirstChFreq() { return 200000; }
        public int MinFirstChFreq() { return 0; }
        public uint MaxSpacing() { return 200000; }
        /// <summary>
        /// The spacing range is symmetric around zero, so negative spacings from -200000 up to
        /// 200000 count as in range.
        /// </summary>
        public int MinSpacing() { return -200000; }
    }
}
