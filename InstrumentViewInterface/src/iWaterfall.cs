/*
 * Gives indexed access to a history of stored traces, each with a validity flag, plus the
 * frequency range, sample count and reference settings.
 */
using System;

namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the waterfall area of responsibility
    /// </summary>
    public interface iWaterfall
    {
        uint GetNumTraces();

        double[] GetTrace(int traceNumber);

        bool IsTraceValid(int traceNumber);

        /// <summary>
        /// Returns a nullable DateTime, so a trace may have no timestamp.
        /// </summary>
        DateTime? GetDateTime(int traceNumber);

        uint GetCycle();

        uint GetWritePtr();

        void SetSampleTraceindex(int index);

        iSpectrum GetISpectrumOfIndex(int index);

        double FrequencySettingsStart();

        double FrequencySettingsStop();

        int NumberOfSamples();

        double ReferenceLevel();

        double ReferenceRange();
    }
}
