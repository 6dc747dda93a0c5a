/*
 * Presents a channel table (named bands, each with a first channel number, channel count, first
 * center frequency and spacing) through the iChannelTable interface, and forwards nearly every
 * call to one private ChannelTableWrapper. Band edits, sorting, verification and file load and
 * save all act on that same wrapper, so values written through the setters are what the getters,
 * GetCSVData and Save later see. Length limits come from static wrapper calls and the maximum
 * channel number from OslConstantsWrapper. The other range limits are fixed constants. GetCSVData
 * is the only member that builds its result here, reading each band back through the public
 * getters.
 */
using System;
using System.Globalization;
using System.Text;

namespace NorviRio
{
    public class ChannelTable : InstrumentViewInterface.iChannelTable
    {
        #region Constructor

        public ChannelTable()
        {
        }

        #endregion

        #region Private Members ************************************************

        /// <summary>
        /// Created with the object and never reassigned, so every member of this instance works on
        /// one table. Clear forwards to it rather than replacing it.
        /// </summary>
        private ChannelTableWrapper _channelTable = new ChannelTableWrapper();

        #endregion

        #region Public Members ************************************************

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
        /// Band numbers are 0-based in the getters but written 1-based in the text. For example,
        /// band 0 named A with first channel 5, first center frequency 10.5, 3 channels and spacing
        /// 0.25 gives the line "1,A, 5, 10.5, 3, 0.25". With no bands the result is just the two
        /// header lines.
        /// </summary>
        public string GetCSVData()
        {
            // The header has two label-value lines, for table name and description, and each ends
            // in Environment.NewLine, so the first band line starts on a fresh line.
            StringBuilder sb = new StringBuilder(String.Format("Channel Table Name,{0}{2}Description,{1}{2}", TableName,TableDescription,Environment.NewLine ));

            // NofBands is asked of the wrapper again on every pass and inside the loop body.
            for (int i = 0; i < NofBands; ++i)
            {
                // Columns after the name carry a leading space and use the invariant culture for
                // doubles, so each value stays in one column.
                sb.Append(String.Format(CultureInfo.InvariantCulture, "{0},{1}, {2}, {3}, {4}, {5}", i+1, GetBandName(i), GetFirstChannelNr(i), GetFirstCenterFrequency(i), GetNofChannels(i), GetChannelSpacing(i)) );
                // A newline goes only between band lines, so the text never ends with an empty
                // line after the last band.
                if (i < NofBands - 1)
                    sb.AppendLine();
            }
                

            return sb.ToString();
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
        /// These three limits are static wrapper calls, so every ChannelTable instance reports the
        /// same values.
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

        /// <summary>
        /// Unlike the fixed limits below, this bound comes from OslConstantsWrapper and is returned
        /// as uint, while MinChannelNr returns int.
        /// </summary>
        public uint MaxChannelNr()
        {
            return OslConstantsWrapper.MaxChannelNr();
        }

        /// <summary>
        /// Returns minimum channel number.
        /// </summary>
        /// <returns>
        /// Minimum channel number.
        /// </returns>
        public int MinChannelNr()
        {
            return 1;
        }
 
        /// <summary>
        /// Returns maximum first channel frequency.
        /// </summary>
        /// <returns>
        /// Maximal first channel frequency.
        /// </returns>
        public uint MaxFirstChFreq()
        {
            return 200000;
        }
        /// <summary>
        /// Returns minimum first channel frequency.
        /// </summary>
        /// <returns>
        /// Minimal first channel frequency.
        /// </returns>
        public int MinFirstChFreq()
        {
            return 0;
        }

        /// <summary>
        /// Together with MinSpacing this gives a range symmetric around zero, from -200000 to
        /// 200000. So a negative spacing is inside these bounds, while MinFirstChFreq stops at 0.
        /// </summary>
        public uint MaxSpacing()
        {
            return 200000;
        }

        public int MinSpacing()
        {
            return -200000;
        }

        #endregion
    }
}
