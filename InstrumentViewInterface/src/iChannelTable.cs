namespace InstrumentViewInterface
    {
    /// <summary>
    /// Defines the channel table area of responsibility
    /// </summary>
    public interface iChannelTable
        {
        /// <summary>
        /// Clears all data in the whole channel table.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets or sets the Channel Table Name
        /// </summary>
        string TableName { get; set; }

        /// <summary>
        /// Gets or sets the Channel Table Description
        /// </summary>
        string TableDescription { get; set; }

        /// <summary>
        /// Inserts a New Band after the last Band already created.
        /// </summary>
        /// <returns>Returns the Number of the new Band or -1 in case of error.
        /// If the new Band can not be created, an error is returned.
        /// </returns>
        int CreateBand();

        /// <summary>
        /// Inserts a New Band Before the Band defined by the given BandNr.
        /// </summary>
        /// <param name="BandNr"></param>
        /// <returns>Returns the Number of the new Band or -1 in case of error.
        /// If the new Band can not be created, an error is returned.
        /// </returns>
        int CreateBandBefore(int BandNr);

        /// <summary>
        /// Inserts a New Band After the Band defined by the given BandNr.
        /// </summary>
        /// <param name="BandNr"></param>
        /// <returns>Returns the Number of the new Band or -1 in case of error.
        /// If the new Band can not be created, an error is returned.
        /// </returns>
        int CreateBandBehind(int BandNr);

        /// <summary>
        /// Delete a Band
        /// </summary>
        /// <param name="BandNr"></param>
        void DeleteBand(int BandNr);

        /// <summary>
        /// Delete all Bands including the attribute data.
        /// </summary>
        void DeleteAllBands();

        /// <summary>
        /// Gets the maximum number of Bands (equal to the maximum number of Bands).
        /// </summary>
        int MaxNofBands { get; }

        /// <summary>
        /// Number of Bands. This value is equal to the Current number of Bands (defined with CreateTable)
        /// </summary>
        int NofBands { get; }

        /// <summary>
        /// Set the Band Name
        /// </summary>
        /// <param name="BandNr"></param>
        /// <param name="Name"></param>
        void SetBandName(int BandNr, string Name);

        /// <summary>
        /// Get the Band Name
        /// </summary>
        /// <param name="BandNr"></param>
        /// <returns></returns>
        string GetBandName(int BandNr);

        /// <summary>
        /// Sets the Up Link First Channel Number
        /// </summary>
        /// <param name="BandNr">Band number </param>
        /// <param name="FirstChannelNr">First channe number</param>
        void SetFirstChannelNr(int BandNr, int FirstChannelNr);

        /// <summary>
        /// Gets the UL First Channel Number
        /// </summary>
        /// <param name="BandNr">Band number</param>
        /// <returns>Returns the First Channel Number</returns>
        int GetFirstChannelNr(int BandNr);

        /// <summary>
        /// Sets the Up Link Number of Channels.
        /// </summary>
        /// <param name="BandNr">Band number</param>
        /// <param name="NofChannels">Number of channels</param>
        void SetNofChannels(int BandNr, int NofChannels);

        /// <summary>
        /// Gets the Up Link Number of Channels.
        /// </summary>
        /// <param name="BandNr">Band number</param>
        /// <returns>Returns the Up Link Number of Channels.</returns>
        int GetNofChannels(int BandNr);

        /// <summary>
        /// Sets the First Up Link Center Frequency
        /// </summary>
        /// <param name="BandNr">Band number</param>
        /// <param name="FirstCenterFreq">Center frequency of first UL channel [Hz]</param>
        void SetFirstCenterFrequency(int BandNr, double FirstCenterFreq);

        /// <summary>
        /// Gets the First Up Link Center Frequency
        /// </summary>
        /// <param name="BandNr">Band number</param>
        /// <returns>Returns the First Up Link Center Frequency</returns>
        double GetFirstCenterFrequency(int BandNr);

        /// <summary>
        /// Sets the UL Channel Spacing
        /// </summary>
        /// <param name="BandNr">Band number</param>
        /// <param name="ChannelSpacing">Channel Spacing [Hz]</param>
        void SetChannelSpacing(int BandNr, double ChannelSpacing);

        /// <summary>
        /// Gets the UL Channel Spacing
        /// </summary>
        /// <param name="BandNr">Band number</param>
        /// <returns>Returns the Up Link Channel Spacing [Hz]</returns>
        double GetChannelSpacing(int BandNr);

        /// <summary>
        /// Returns all channel table data as a Comma Seperated Values string.
        /// </summary>
        /// <returns></returns>
        string GetCSVData();

        /// <summary>
        /// Ascending on the first channel frequency. 
        /// </summary>
        void Sort();

        /// <summary>
        /// Sort the bands based on the first channel frequency 
        /// </summary>
        void FrequencyBasedSort();

        /// <summary>
        /// Gets whether the bands are interleaved
        /// </summary>
        bool IsInterleaved();

        /// <summary>
        /// Verify Channel Table data. 
        /// </summary>
        void Verify();

        /// <summary>
        /// Check Channel Table data. 
        /// </summary>
        bool Check();

        /// <summary>
        /// Checks if the given BandNumber is a valid Band Number.
        /// Validation depends on the current number of created Bands.
        /// </summary>
        /// <param name="BandNr"></param>
        /// <returns></returns>
        bool IsValidBandNr(int BandNr);

        /// <summary>
        /// Checks if the given ChannelNr is a valid Channel Number.
        /// </summary>
        /// <returns></returns>
        bool IsValidChannelNr(int ChannelNr);

        /// <summary>
        ///  Saves the values
        /// </summary>
        /// <param name="FileName">The name of the file for saving</param>
        void Save(string FileName);

        /// <summary>
        /// Loads the values
        /// </summary>
        /// <param name="FileName">The name of the file for loading</param>
        void Load(string FileName);

        /// <summary>
        /// Gets the max length of the description string.
        /// </summary>
        /// <returns></returns>
        uint MaxDescriptionLength { get; }

        /// <summary>
        /// Gets the max length of the name string 
        /// </summary>
        /// <returns></returns>
        uint MaxNameLength { get; }

        /// <summary>
        /// Gets the max length of the BandName string 
        /// </summary>
        /// <returns></returns>
        uint MaxBandNameLength { get; }

        /// <summary>
        /// Gets the maximum channel number.
        /// </summary>
        /// <returns></returns>
        uint MaxChannelNr();

        /// <summary>
        /// Gets the minimum channel number.
        /// </summary>
        /// <returns></returns>
        int MinChannelNr();

        /// <summary>
        /// Gets the maximum frequency of the first channel in the table
        /// </summary>
        /// <returns></returns>
        uint MaxFirstChFreq();

        /// <summary>
        /// Gets the minimum frequency of the first channel in the table
        /// </summary>
        /// <returns></returns>
        int MinFirstChFreq();

        /// <summary>
        /// Gets the maximum channel spacing.
        /// </summary>
        /// <returns></returns>
        uint MaxSpacing();

        /// <summary>
        /// Gets the minimum channel spacing.
        /// </summary>
        /// <returns></returns>
        int MinSpacing();
    }
}
