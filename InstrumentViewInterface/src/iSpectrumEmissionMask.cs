namespace InstrumentViewInterface
{
    public interface iSpectrumEmissionMask
    {
        /// <summary>
        /// Loads parameter data from file into memory
        /// </summary>
        /// <param name="fileName">full path of the file</param>
        void Load(string fileName);

        /// <summary>
        /// Saves stored memory values to file
        /// </summary>
        /// <param name="fileName">full path of the file</param>
        void Save(string fileName);

        /// <summary>
        /// Get name of stored file in memory
        /// </summary>
        /// <returns></returns>
        string GetName();

        /// <summary>
        /// Get description of stored file in memory
        /// </summary>
        /// <returns></returns>
        string GetDescription();

        /// <summary>
        /// Set name of file in memory
        /// </summary>
        /// <param name="name"></param>
        void SetName(string name);

        /// <summary>
        /// Set description of file in memory
        /// </summary>
        /// <param name="description"></param>
        void SetDescription(string description);

        /// <summary>
        /// Sets the range start for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rangeStart"></param>
        void SetRangeStart(uint index, double rangeStart);

        /// <summary>
        /// Sets the range stop for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rangeStop"></param>
        void SetRangeStop(uint index, double rangeStop);
        
        /// <summary>
        /// Sets the resolution bandwidth for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="rbw"></param>
        void SetRBW(uint index, double rbw);
        
        /// <summary>
        /// Sets the limit check mode for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="limitCheckMode"></param>
        void SetLimitCheckMode(uint index, SemLimitCheckModeEnum limitCheckMode);
        
        /// <summary>
        /// Sets the absolute limit start for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="limitStartAbs"></param>
        void SetLimitStartAbs(uint index, double limitStartAbs);
        
        /// <summary>
        /// Sets the absolute limit stop for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="limitStopAbs"></param>
        void SetLimitStopAbs(uint index, double limitStopAbs);
        
        /// <summary>
        /// Sets the relative limit start for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="limitStartRel"></param>
        void SetLimitStartRel(uint index, double limitStartRel);
        
        /// <summary>
        /// Sets the relative limit stop for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <param name="limitStopRel"></param>
        void SetLimitStopRel(uint index, double limitStopRel);
        
        /// <summary>
        /// Sets the number of segments
        /// </summary>
        /// <param name="nrOfSegments"></param>
        void SetNrOfSegments(uint nrOfSegments);
        
        /// <summary>
        /// Returns True if the signature is valid, False otherwise
        /// </summary>
        /// <returns></returns>
        bool IsValidSignature();

        /// <summary>
        /// Returns True is checks for valid sizes are ok, False otherwise
        /// </summary>
        /// <returns></returns>
        bool SizeChecksOk();

        /// <summary>
        /// Returns True if the segmenst are consistent, False otherwise
        /// </summary>
        /// <returns></returns>
        bool AreSegmentsConsistent();

        /// <summary>
        /// Returns True if the data is valid, False otherwise
        /// </summary>
        /// <returns></returns>
        bool IsValidData();

        /// <summary>
        /// Returns the start value for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        double GetRangeStart(uint index);

        /// <summary>
        /// Returns the stop value for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        double GetRangeStop(uint index);

        /// <summary>
        /// Returns the rbw value for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        double GetRBW(uint index);

        /// <summary>
        /// Returns the limit check mode for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        SemLimitCheckModeEnum GetLimitCheckMode(uint index);

        /// <summary>
        /// Returns the absolute limit start value for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        double GetLimitStartAbs(uint index);

        /// <summary>
        /// Returns the absolute limit stop value for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        double GetLimitStopAbs(uint index);

        /// <summary>
        /// Returns the relative limit start value for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        double GetLimitStartRel(uint index);

        /// <summary>
        /// Returns the relative limit stop value for the selected segment
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        double GetLimitStopRel(uint index);

        /// <summary>
        /// Returns the number of segments
        /// </summary>
        /// <returns></returns>
        uint GetNrOfSegments();


        /// <summary>
        /// Gets the max length of the description string.
        /// </summary>
        /// <returns></returns>
        uint GetMaxDescriptionLength();

        /// <summary>
        /// Gets the max length of the name string 
        /// </summary>
        /// <returns></returns>
        uint GetMaxNameLength();
    }
}
