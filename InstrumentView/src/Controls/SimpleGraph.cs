/*
 * Draws line traces on a WPF Canvas from a flat collection of points grouped by ID, with a grid,
 * value labels and unit captions. Most property setters store the value and call Redraw, which
 * clears every child, recomputes the data bounds, draws the grid and then draws one trace per ID
 * from 0 up to the largest ID. XToScreen and YToScreen read the bound fields and LEFTMARGIN, so
 * Redraw must set them in FindMinAndMax and DrawGrid before any trace is drawn. Colors are looked
 * up by string key in GraphColors: "Background", "Grid", "Text", and trace types such as "Marker"
 * or "Trace1".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using InstrumentView.Helpers;
using InstrumentViewInterface;

namespace InstrumentView.Controls
{
	/// <summary>
	/// Simple rectangle based graph for debug purpose
	/// </summary>
	public class SimpleGraph : Canvas
	{
		#region properties

		/// <summary>
		/// List of named colors; keys not found resolve to the default Color, whose channels are
		/// all zero, so that item is drawn fully transparent.
		/// </summary>
		public static readonly DependencyProperty GraphColorsProperty =
			DependencyProperty.Register("GraphColors", typeof(List<KeyValuePair<string, Color>>), typeof(SimpleGraph),
			                            new PropertyMetadata(null, GraphColorsPropertyChanged));

		public static readonly DependencyProperty XUnitStringProperty =
			DependencyProperty.Register("XUnitString", typeof(string), typeof(SimpleGraph),
			                            new PropertyMetadata(null, XUnitStringPropertyChanged));

		public static readonly DependencyProperty YUnitStringProperty =
			DependencyProperty.Register("YUnitString", typeof(string), typeof(SimpleGraph),
			                            new PropertyMetadata(null, YUnitStringPropertyChanged));

		/// <summary>
		/// Registered as "SuspendUpdate". Only a change back to false triggers a redraw; setting it
		/// to true does not stop redraws started by other setters.
		/// </summary>
		public static readonly DependencyProperty SuspendProperty =
			DependencyProperty.Register("SuspendUpdate", typeof (bool), typeof (SimpleGraph),
				new PropertyMetadata(false, SuspendPropertyChanged));

		/// <summary>
		/// When true, a DataSet change that arrives through the property system redraws a second
		/// time after the setter's own redraw.
		/// </summary>
		public static readonly DependencyProperty DrawOnDataChangedProperty =
			DependencyProperty.Register("DrawOnDataChanged", typeof (bool), typeof (SimpleGraph),
				new PropertyMetadata(false, OnDrawOnDataChangedChanged));

		public static readonly DependencyProperty ShowDataPointsProperty =
			DependencyProperty.Register("ShowDataPoints", typeof (bool), typeof (SimpleGraph),
				new PropertyMetadata(false, ShowDataPointsPropertyChanged));

		public static readonly DependencyProperty DatasetProperty =
			DependencyProperty.Register("DataSet", typeof (ObservableCollection<SimpleDataset>), typeof (SimpleGraph),
				new PropertyMetadata(null, DatasetChanged));

		public static readonly DependencyProperty XScaleUnitProperty =
			DependencyProperty.Register("XScaleUnit", typeof(UnitsEnum), typeof(SimpleGraph), new PropertyMetadata(UnitsEnum.NoUnit, XScaleUnitPropertyChanged));

		public static readonly DependencyProperty YScaleUnitProperty =
			DependencyProperty.Register("YScaleUnit", typeof(UnitsEnum), typeof(SimpleGraph), new PropertyMetadata(UnitsEnum.NoUnit, YScaleUnitPropertyChanged));

		#endregion properties
		/// <summary>
		/// Margins, in device-independent units, between the control edge and the plot area.
		/// </summary>
		private const double RIGHTMARGIN = 15;
		private const double TOPMARGIN = 45;
		private const double BOTTOMMARGIN = 25;
		private const int LBLFONTSIZE = 12;
		private const int LEFTGRIDMARGIN = 4;
		private const int BOTTOMGRIDMARGIN = 8;
		/// <summary>
		/// Not a constant: DrawGrid widens it when the Y labels are too wide, and XToScreen reads
		/// the new value.
		/// </summary>
		private double LEFTMARGIN = 65;

		/// <summary>
		/// Data bounds for the current redraw, set by ResetMinAndMax and FindMinAndMax.
		/// </summary>
		private double _minX;
		private double _maxX;
		private double _minY;
		private double _maxY;

		public SimpleGraph()
		{
			// Data outside the control, such as labels pushed off by a wide margin, is clipped
			// instead of drawn over neighbours.
			ClipToBounds = true;
			UpdateBrushes();
		}

		/// <summary>
		/// Bindings and styles set the value without the CLR setter, so each callback passes the
		/// value back through the setter to run its side effects. The second SetValue stores an
		/// equal value, so WPF raises no further change and the calls do not recurse.
		/// </summary>
		private static void GraphColorsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			control.GraphColors = e.NewValue as List<KeyValuePair<string, Color>>;
		}

		public List<KeyValuePair<string, Color>> GraphColors
		{
			get { return (List<KeyValuePair<string, Color>>)GetValue(GraphColorsProperty); }
			set
			{
				SetValue(GraphColorsProperty, value);
				UpdateBrushes();
				Redraw();
			}
		}

		private static void XUnitStringPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			control.XUnitString = e.NewValue as string;
		}

		public string XUnitString
		{
			get { return (string)GetValue(XUnitStringProperty); }
			set
			{
				SetValue(XUnitStringProperty, value);
				Redraw();
			}
		}

		private static void YUnitStringPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			control.YUnitString = e.NewValue as string;
		}

		public string YUnitString
		{
			get { return (string)GetValue(YUnitStringProperty); }
			set
			{
				SetValue(YUnitStringProperty, value);
				Redraw();
			}
		}

		private static void SuspendPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			// Boolean values cannot be null, so this check never skips the assignment.
			if (e.NewValue != null)
				control.SuspendUpdate = (bool) e.NewValue;
		}

		public bool SuspendUpdate
		{
			get { return (bool) GetValue(SuspendProperty); }
			set
			{
				SetValue(SuspendProperty, value);
				if(!value)
					Redraw();
			}
		}

		private static void OnDrawOnDataChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			if (e.NewValue != null)
				control.DrawOnDataChanged = (bool) e.NewValue;
		}

		public bool DrawOnDataChanged
		{
			get { return (bool) GetValue(DrawOnDataChangedProperty); }
			set
			{
				SetValue(DrawOnDataChangedProperty, value);
			}
		}

		private static void ShowDataPointsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			if (e.NewValue != null)
				control.ShowDataPoints = (bool)e.NewValue;
		}

		public bool ShowDataPoints
		{
			get { return (bool)GetValue(ShowDataPointsProperty); }
			set
			{
				SetValue(ShowDataPointsProperty, value);
				Redraw();
			}
		}


		private static void DatasetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;

			control.DataSet = e.NewValue as ObservableCollection<SimpleDataset>;
			
			if(control.DrawOnDataChanged)
				control.Redraw();
		}

		private static void XScaleUnitPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			control.XScaleUnit = (UnitsEnum)e.NewValue;
		}

		public UnitsEnum XScaleUnit
		{
			get { return (UnitsEnum)GetValue(XScaleUnitProperty); }
			set
			{
				SetValue(XScaleUnitProperty, value);
				Redraw();
			}
		}

		private static void YScaleUnitPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var control = d as SimpleGraph;
			control.YScaleUnit = (UnitsEnum)e.NewValue;
		}

		public UnitsEnum YScaleUnit
		{
			get { return (UnitsEnum)GetValue(YScaleUnitProperty); }
			set
			{
				SetValue(YScaleUnitProperty, value);
				Redraw();
			}
		}

		public ObservableCollection<SimpleDataset> DataSet
		{
			get 
			{
				return (ObservableCollection<SimpleDataset>)GetValue(DatasetProperty);
			}
			set
			{
				SetValue(DatasetProperty, value);
				Redraw();
			}
		}

		public void UpdateBrushes()
		{
			if (GraphColors == null)
				return;
			// List.Find returns a default pair when no "Background" entry exists, which gives a
			// transparent background.
			this.Background = new SolidColorBrush(GraphColors.Find(ByKey("Background")).Value);
		}

		private static Predicate<KeyValuePair<string,Color>> ByKey(string KeyText)
		{
			return new Predicate<KeyValuePair<string, Color>>(Pair => Pair.Key == KeyText);
		}

		public override void OnApplyTemplate()
		{
			Redraw();
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);
			Redraw();
		}

		/// <summary>
		/// Any exception during drawing ends the redraw silently, leaving the children added up to
		/// that point.
		/// </summary>
		public void Redraw()
		{
			try
			{
				Children.Clear();
				UpdateBrushes();
				if (DataSet == null || DataSet.Count == 0)
					return;
				if (ActualHeight == 0 || ActualWidth == 0)
					return;
				// Trace IDs are treated as indexes from 0; an ID with no points yields an empty
				// path, and negative IDs are never drawn.
				var iMaxCount = DataSet.Max(item => item.ID);

				ResetMinAndMax();

				FindMinAndMax();

				DrawGrid();

				for (int i = 0; i <= iMaxCount; i++)
				{
					DrawGraph(i);
				}

				

			}
			catch
			{
				return;
			}
			
		}

		private void DrawGrid()
		{
			var gridColor = new SolidColorBrush(GraphColors.Find(ByKey("Grid")).Value);

			//Prepare x, y labels
			var yValues = new string[11];
			// Eleven Y values from top to bottom; for example, with bounds 0 to 100 they are 100,
			// 90, …, 0.
			for (int i = 0; i < 11; i++)
			{
				double value = _maxY - (_maxY - _minY)/10*i;
				yValues[i] = value.ToString();
			}

			// Measures the longest label text at the label font size to decide how much room the Y
			// labels need.
			var testLabel =
				new FormattedText(yValues.OrderByDescending(s => s.Length).First(),
					System.Globalization.CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight,
					new Typeface("RSCorpid_Regular_s"), LBLFONTSIZE, Brushes.Black);

			// For example, a label 70 wide gives 70 + 15 > 61, so the extra is 70 − 65 + 4 = 9,
			// and LEFTMARGIN becomes 65 + 9 + 15 = 89. A label 40 wide gives 55, which is not
			// above 61, so LEFTMARGIN stays at 65.
			var storeLeftMargin  = (testLabel.Width + RIGHTMARGIN > 65 - LEFTGRIDMARGIN) ? testLabel.Width - 65 + LEFTGRIDMARGIN : 0;
			LEFTMARGIN = storeLeftMargin > 0 ? 65 + storeLeftMargin + RIGHTMARGIN : 65;
			// Each pass draws one vertical and one horizontal line at tenths of the plot area,
			// including both edges.
			for (int i = 0; i < 11; i++)
			{
				//Draw vertical grid
				double x = LEFTMARGIN + (ActualWidth - LEFTMARGIN - RIGHTMARGIN)/10*i;
				var line = new Line {
					Stroke = gridColor,
					X1 = x,
					X2 = x,
					Y1 = TOPMARGIN,
					Y2 = ActualHeight - BOTTOMMARGIN,
					IsHitTestVisible = false,
					IsEnabled = false,
					StrokeThickness = 1,
					SnapsToDevicePixels = true
				};
				Children.Add(line);				

				//Draw horizontal grid
				double y = TOPMARGIN + (ActualHeight - TOPMARGIN - BOTTOMMARGIN)/10*i;
				line = new Line {
					Stroke = gridColor,
					X1 = LEFTMARGIN,
					X2 = ActualWidth - RIGHTMARGIN,
					Y1 = y,
					Y2 = y,
					IsHitTestVisible = false,
					IsEnabled = false,
					StrokeThickness = 1,
					SnapsToDevicePixels = true
				};
				// The Y label that follows is right-aligned with its right edge 4 units left of
				// the plot and raised 8 units to centre it on the line.
				Children.Add(line);

				//Draw horizontal labels
				AddYValueLabel(_maxY - (_maxY - _minY) / 10 * i, ActualWidth - LEFTMARGIN + LEFTGRIDMARGIN, y - 8, true);
			}
			//Draw vertical labels
			AddXValueLabel(_minX, LEFTMARGIN, ActualHeight - BOTTOMMARGIN + 2, false);
			// The minimum X label is left-aligned at the plot's left edge, and the maximum is
			// right-aligned at the plot's right edge.
			AddXValueLabel(_maxX, RIGHTMARGIN, ActualHeight - BOTTOMMARGIN + 2, true);

			//What units we are showing, then pick the largest one
			var xScaling = UnitScaling.RawScale(_maxX, XScaleUnit);
			// The Y scale is chosen from the largest magnitude, so a range such as −500 to 10 is
			// scaled by 500.
			var yScaling = UnitScaling.RawScale(Math.Max(Math.Abs(_maxY), Math.Abs(_minY)), YScaleUnit);
			
			// XUnitString replaces the whole generated caption, including the "Frequency" wording;
			// the caption's left edge sits at the horizontal centre.
			AddTextLabel(prepareLabelString(XUnitString, string.Format("Frequency ({0}{1})", xScaling.Prefix, xScaling.UnitString)), ActualWidth / 2, ActualHeight - BOTTOMMARGIN + 2, false);
			AddTextLabel(prepareLabelString(YUnitString, string.Format("{0}{1}", yScaling.Prefix, yScaling.UnitString)), ActualWidth - LEFTMARGIN + LEFTGRIDMARGIN, 8, true);
		}

		/// <summary>
		/// Only null falls back to the unit text; an empty custom string yields an empty caption.
		/// </summary>
		private string prepareLabelString(string custom, string unit)
		{
			if (custom != null)
				return custom;
			return unit;
		}

		/// <summary>
		/// Builds one trace from all points with this ID, in collection order. The last point with
		/// a non-empty Type sets the trace type and becomes the anchor for its marker.
		/// </summary>
		private void DrawGraph(int id)
		{
			//Determine type: Marker, DeltaMarker or Datapoint
			string pathType = string.Empty;
			SimpleDataset dataSource = null;
			
			//First create the line
			var geometry = new StreamGeometry();
			// The first point starts an open, unfilled figure, and every later point adds a
			// straight segment to it.
			using (var geometryContext = geometry.Open())
			{
				var isFirst = true;
				foreach (var data in DataSet.Where(item => item.ID == id))
				{
					if(!string.IsNullOrEmpty(data.Type))
					{
						pathType = data.Type;
						dataSource = data;
					}

					//Create datapoint		
					if (ShowDataPoints)
					{
						var dataPoint = new Rectangle();
						// A 4×4 rounded square centred on the data point.
						Canvas.SetLeft(dataPoint, XToScreen(data.X) - 2);
						Canvas.SetTop(dataPoint, YToScreen(data.Y) - 2);
						dataPoint.RadiusX = 2;
						dataPoint.RadiusY = 2;
						dataPoint.Height = 4;
						dataPoint.Width = 4;
						dataPoint.Stroke = Brushes.Red;
						dataPoint.Fill = Brushes.Red;
						Children.Add(dataPoint);
					}

					if (isFirst)
					{
						geometryContext.BeginFigure(new Point(XToScreen(data.X), YToScreen(data.Y)), false, false);
						isFirst = false;
					}
					else
						geometryContext.LineTo(new Point(XToScreen(data.X), YToScreen(data.Y)), true, false);
				}
			}

			// Freezing makes the geometry read-only once built.
			geometry.Freeze();

			//Create graph
			var graphPath = new Path();

			// Untyped traces cycle through four colors; for example, ID 5 uses "Trace2".
			if (string.IsNullOrEmpty(pathType))
				pathType = string.Format("Trace{0}", (id % 4) + 1);

			var color = GraphColors.Find(ByKey(pathType)).Value;
			
			// Delta markers use a dashed line of 3 units on and 2 units off.
			if(pathType == "DeltaMarker")
				graphPath.StrokeDashArray = new DoubleCollection {3.0, 2.0};

			graphPath.Stroke = new SolidColorBrush(color);
			graphPath.StrokeThickness = 1;			
			graphPath.Data = geometry;
			graphPath.Opacity = 1.0;
			graphPath.IsEnabled = false;
			graphPath.SnapsToDevicePixels = true;
			Children.Add(graphPath);

			//If datapoint has special type, like marker, create the points
			
			if(pathType == "Marker" || pathType == "DeltaMarker" || pathType == "DisplayLine")
			{ 
				// Marker, DeltaMarker and DisplayLine traces also get a small filled triangle at
				// the anchor point.
				var markerPath = new Path();
				
				markerPath.StrokeThickness = 1;
				markerPath.SnapsToDevicePixels = true;

				var markerGeometry = new StreamGeometry();
				markerGeometry.FillRule = FillRule.Nonzero;
				// Triangle with its tip at the left, placed at the right plot edge at the anchor's
				// Y value, pointing into the plot.
				if(pathType == "DisplayLine")
				{
					using (var geometryContext = markerGeometry.Open())
					{
						geometryContext.BeginFigure(new Point(1,0), isClosed: true, isFilled: true);
						geometryContext.LineTo(new Point(4, 3), isStroked: true, isSmoothJoin: false);
						geometryContext.LineTo(new Point(4, -3), isStroked: true, isSmoothJoin: false);
					}
					Canvas.SetLeft(markerPath, ActualWidth - RIGHTMARGIN);
					Canvas.SetTop(markerPath, YToScreen(dataSource.Y));	
				}
				else
				{
					// Triangle with its tip pointing down, placed on the top plot edge at the
					// anchor's X value.
					using (var geometryContext = markerGeometry.Open())
					{
						geometryContext.BeginFigure(new Point(0, -1), isClosed: true, isFilled: true);
						geometryContext.LineTo(new Point(3, -4), isStroked: true, isSmoothJoin: false);
						geometryContext.LineTo(new Point(-3, -4), isStroked: true, isSmoothJoin: false);
					}	

					Canvas.SetLeft(markerPath, XToScreen(dataSource.X));
					Canvas.SetTop(markerPath, TOPMARGIN);
				}
				markerGeometry.Freeze();

				markerPath.Data = markerGeometry;
				markerPath.Stroke = new SolidColorBrush(color);
				markerPath.Fill = new SolidColorBrush(color);

				Children.Add(markerPath);
			}
		}

		private void AddXValueLabel(double value, double x, double y, bool setRight)
		{
			// The factor comes from the maximum X, so every X label uses the same scale as the
			// axis caption.
			var scaleCalculation = UnitScaling.RawScale(_maxX, XScaleUnit);
			AddTextLabel((value * scaleCalculation.Factor).ToString(), x, y, setRight);
		}

		private void AddYValueLabel(double value, double x, double y, bool setRight)
		{
			// Uses the same largest magnitude as DrawGrid so the labels match the Y caption.
			var maxValue = Math.Max(Math.Abs(_maxY), Math.Abs(_minY));			
			var scaleCalculation = UnitScaling.RawScale(maxValue, YScaleUnit);

			AddTextLabel((value * scaleCalculation.Factor).ToString(), x, y, setRight);
		}

		private void AddTextLabel(string value, double x, double y, bool setRight)
		{			
			var label = new TextBlock();
			// Same size as LBLFONTSIZE, which DrawGrid uses to measure label width.
			label.FontSize = 12;
			label.TextAlignment = TextAlignment.Right;
			label.Text = value;
			label.Foreground = new SolidColorBrush(GraphColors.Find(ByKey("Text")).Value);
			if(setRight)
				SetRight(label, x);
			else
				SetLeft(label, x);

			SetTop(label, y);

			Children.Add(label);
		}

		/// <summary>
		/// Extreme starting values so the first data point replaces them in FindMinAndMax.
		/// </summary>
		private void ResetMinAndMax()
		{
			_minX = double.MaxValue;
			_minY = double.MaxValue;

			_maxX = double.MinValue;
			_maxY = double.MinValue;
		}

		private void FindMinAndMax()
		{

			
			foreach (var data in DataSet)
			{
				_minX = Math.Min(_minX, data.X);
				_maxX = Math.Max(_maxX, data.X);

				_minY = Math.Min(_minY, data.Y);
				_maxY = Math.Max(_maxY, data.Y);
			}

			//make sure we not display graphs in the middle or one single dimension
			if (_minY == _maxY)
			{
				var spanY = _minY == 0 ? 1 : Math.Abs(_minY * 0.1);
				_minY -= spanY;
				_maxY += spanY;
			}

			if (_minX == _maxX)
			{
				var spanX = _minX == 0 ? 1 : Math.Abs(_minX * 0.1);
				_minX -= spanX;
				_maxX += spanX;
			}
		}

		private double XToScreen(double x)
		{
			// Linear map into the plot width; for example, ActualWidth 500 with margins 65 and 15
			// gives 420, so x = 50 on 0–100 maps to 65 + 210 = 275.
			var value = LEFTMARGIN + ((ActualWidth - LEFTMARGIN - RIGHTMARGIN)*(x - _minX))/(_maxX - _minX);
			return value;
		}

		private double YToScreen(double y)
		{
			// Screen Y grows downward, so the value is subtracted from the bottom; for example,
			// height 300 leaves 230, and y = 10 on 0–10 maps to 45 + 230 − 230 = 45, the top of
			// the plot.
			var diff = Math.Abs(_maxY - _minY);
			var height = ActualHeight-(TOPMARGIN+BOTTOMMARGIN);
			var value = TOPMARGIN + height - (height*(Math.Abs((y - _minY)) / diff));
			return value;
		}
	}
}
