/*
 * Builds a CSV export of one trace from a PmDatasetWrapper: a column header, the measurement data
 * from DataResource, and the trace's X and Y values. The trace is chosen once, at construction. X
 * values are computed from the frequency or sweep settings, and Y values are converted into the
 * trace's displayed amplitude unit.
 */
using System;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;
using NorviRio.Helpers;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.PowerMeter.Data
{
	internal class CSVData : iCSVData
	{
		private PmDatasetWrapper _data;
		private uint _selectedTrace = 0;
		
		public CSVData(ref PmDatasetWrapper data)
			: base()
		{
			_data = data;
			// The selected trace is read once here, so later changes to the trace selection don't
			// affect this object.
			_selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
		}

		#region iCSVData Members

		public iDataContainer[] MeasurementData
		{
			get { return DataResource.GetCSVData(ref _data); }
		}

		public iDataContainer[] TraceValuesHeader
		{
			get
			{
				// One column per Y series plus the X column: with two series the header is X,
				// Minimum, Maximum, and with one it is X, Magnitude. A nonzero span gives a
				// Frequency X column; a zero span gives a Time column.
				DataContainer[] Result = new DataContainer[_data.Trace[_selectedTrace].GetySerieIDsSize() + 1];
				if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
				{
					Result[0] = new DataContainer("Frequency", 0.0, InstrumentViewInterface.UnitsEnum.VH_FREQ_HERTZ);
				}
				else
				{
					Result[0] = new DataContainer("Time", 0.0, InstrumentViewInterface.UnitsEnum.VH_TIME_SECOND);
				}
				InstrumentViewInterface.UnitsEnum AmpUnit;
				if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LIN)
				{
					AmpUnit = InstrumentViewInterface.UnitsEnum.VH_LIN;
				}
				else
				{
					AmpUnit = EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
				}
				if (Result.Length >= 3)
				{
					Result[1] = new DataContainer("Minimum", 0.0, AmpUnit);
					Result[2] = new DataContainer("Maximum", 0.0, AmpUnit);
				}
				else
				{
					Result[1] = new DataContainer("Magnitude", 0.0, AmpUnit);
				}

				return Result;
			}
		}

		private double[] XSeries
		{
			get
			{
				// Evenly spaced samples with both ends included. For example, with 11 samples,
				// start 100 and stop 200 give a step of 10 and values 100 to 200. With zero span
				// and a 0.5 s sweep time, X runs from 0 to 0.5 in steps of 0.05.
				double[] Result = new double[Instr_SpecWrapper.NumberOfSamples];
				double startFreq = 0.0;
				double incValue = 0.0;
				if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
				{
					startFreq = _data.Setup.FrequencySettings.Start(_selectedTrace);
					incValue = (_data.Setup.FrequencySettings.Stop(_selectedTrace) - startFreq) / (Instr_SpecWrapper.NumberOfSamples-1);
				}
				else
				{
					incValue = _data.Setup.SweepSettings.SweepTime(_selectedTrace) / (Instr_SpecWrapper.NumberOfSamples-1);
				}
				for (int i = 0; i < Instr_SpecWrapper.NumberOfSamples; i++)
				{
					// The frequency offset is added only for a frequency sweep, so time values
					// are not shifted by it.
					Result[i] = i * incValue + startFreq + (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0 ? _data.Setup.FrequencySettings.FrequencyOffset() : 0.0);
				}
				return Result;
			}
		}

		public iTrace TraceValues
		{
			get
			{
				Trace Result = new Trace();
				Result.Xseries = this.XSeries;
				// Yseries2 is set only when the trace has at least two series; the conversion
				// below skips it when it is null.
				Result.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
				if (_data.Trace[_selectedTrace].GetySerieIDsSize() >= 2)
				{
					Result.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);
				}
				// In logarithmic scale, the native amplitude unit goes through
				// NativeAmpUnitToIface and then IfaceUnitToNative to give the converter's target
				// unit; in linear scale the target is VH_LIN.
				UnitsEnum OldUnit;
				if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LIN)
				{
					OldUnit = UnitsEnum.VH_LIN;
				}
				else
				{
					OldUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
				}
				// Trace values are stored in dBm and converted to the displayed amplitude unit.
				// The reference level is read for the selected trace.
				LevelConverterWrapper Converter = new LevelConverterWrapper(UnitsEnum.VH_dBm, OldUnit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), UnitsEnum.VH_dBm);
				// Converts the samples in place in the arrays taken from GetYSeries, applying the
				// same converter to every sample of both series.
				for (int i = 0; i < Result.Yseries.Length; ++i)
				{
					Result.Yseries[i] = Converter.Convert(Result.Yseries[i]);
				}
				if (Result.Yseries2 != null)
				{
					for (int i = 0; i < Result.Yseries2.Length; ++i)
					{
						Result.Yseries2[i] = Converter.Convert(Result.Yseries2[i]);
					}
				}
				return Result;
			}
		}

		#endregion
	}
}
