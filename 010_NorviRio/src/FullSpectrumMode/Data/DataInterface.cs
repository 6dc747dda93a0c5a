/*
 * Exposes a spectrum dataset to the host as four read-only views: header, markers, measurement
 * results and measurement setup. Each view keeps the dataset wrapper it was built with and
 * rebuilds its Content through DataResource on every read, so values are never cached. Each
 * DataChanged event attaches the host's handler to the static EventHandlers events that affect
 * that view, so raising one of those refreshes every view subscribed to it.
 */
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using NorviRio.Exceptions;
using NorviRio.Helpers;
using System;

namespace NorviRio.FullSpectrumMode.Data
{
	internal class HeaderData : iHeaderData
	{
		private SaDatasetWrapper _data;

		/// <summary>
		/// The ref parameter matters only here; afterwards the view uses its own field, and that
		/// field is what gets passed by ref to DataResource.
		/// </summary>
		public HeaderData(ref SaDatasetWrapper data)
			: base()
		{
			_data = data;
		}

		#region iHeaderData Members

		public iDataContainer[][] Content 
		{
			get 
			{
				return DataResource.GetHeaderData(ref _data);
			}
		}

		public string Header
		{
			get
			{
				return EnumHelper.PrivateEnumToTranslatableEnum(_data.Setup.MeasurementSettings.MeasurementMode());
			}
		}

		/// <summary>
		/// Fixed at two columns, whatever Content returns.
		/// </summary>
		public int ColumnCount
		{
			get { return 2; }
		}


		#endregion


		/// <summary>
		/// Subscribing attaches the same handler to two events, so it runs on both axis and
		/// display-line changes; unsubscribing must pass the same delegate to detach it from both.
		/// </summary>
		public event Action DataChanged
		{
			add
			{
				EventHandlers.AxisChanged += value;
				EventHandlers.DisplayLinesChanged += value;
			}
			remove
			{
				EventHandlers.AxisChanged -= value;
				EventHandlers.DisplayLinesChanged -= value;
			}
		}
	}


	internal class MarkerData : iMarkerData
	{
		private SaDatasetWrapper _data;

		public MarkerData(ref SaDatasetWrapper data)
			: base()
		{
			_data = data;
		}

		#region iMarkerData Members

		public iDataContainer[] Content
		{
			get { return DataResource.GetMarkerData(ref _data); }
		}

		#endregion

		/// <summary>
		/// Adapts MarkerChanged's uint argument to the plain Action signature by discarding the
		/// marker number and invoking the handlers collected in MarkerAction.
		/// </summary>
		private void MarkerChangedConverter(uint MarkerNumber)
		{
			MarkerAction.Invoke();
		}

		private Action MarkerAction;

		/// <summary>
		/// Handlers are attached directly to IndicatorsChanged and AllMarkersChanged, and
		/// indirectly to MarkerChanged through MarkerChangedConverter and MarkerAction.
		/// </summary>
		public event Action DataChanged
		{
			add
			{
				EventHandlers.IndicatorsChanged += value;
				EventHandlers.AllMarkersChanged += value;
				EventHandlers.MarkerChanged += MarkerChangedConverter;
				MarkerAction += value;
			}
			remove
			{
				EventHandlers.IndicatorsChanged -= value;
				EventHandlers.AllMarkersChanged -= value;
				EventHandlers.MarkerChanged -= MarkerChangedConverter;
				MarkerAction -= value;
			}
		}
	}

	internal class MeasurementResultData : iMeasurementResultData
	{
		private SaDatasetWrapper _data;

		public MeasurementResultData(ref SaDatasetWrapper data)
			: base()
		{
			_data = data;
		}

		#region iMeasurementResultData Members

		public iDataContainer[] Content
		{
			get { return DataResource.GetMeasurementResultData(ref _data); }
		}

		#endregion

		public event Action DataChanged
		{
			add
			{
				EventHandlers.LimitLinesChanged += value;
				EventHandlers.AxisChanged += value;
			}
			remove
			{
				EventHandlers.LimitLinesChanged -= value;
				EventHandlers.AxisChanged -= value;
			}
		}
	}

	internal class MeasurementSetupData : iMeasurementSetupData
	{
		private SaDatasetWrapper _data;

		public MeasurementSetupData(ref SaDatasetWrapper data)
			: base()
		{
			_data = data;
		}

		#region iMeasurementSetupData Members

		public iDataContainer[] Content
		{
			get { return DataResource.GetMeasurementSetupData(ref _data); }
		}

		#endregion

		public event Action DataChanged
		{
			add
			{
				EventHandlers.AxisChanged += value;
				EventHandlers.TracesChanged += value;
				EventHandlers.LimitLinesChanged += value;
			}
			remove
			{
				EventHandlers.AxisChanged -= value;
				EventHandlers.TracesChanged -= value;
				EventHandlers.LimitLinesChanged -= value;
			}
		}
	}
}
