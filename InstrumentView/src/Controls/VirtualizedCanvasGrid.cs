namespace InstrumentView.Controls {

  #region Namespace Imports

  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Media;
  using System.Windows.Media.Animation;

  using InstrumentView.Helpers;

  #endregion

  /// <summary>
  /// A virtualised spectrum image grid supporting 
  /// - arbitrary grid size
  /// - scrolling
  /// </summary>
  class VirtualizedCanvasGrid : Canvas, IScrollInfo {
    #region Private Fields

    private int _itemHeight = 150;
    private int _itemWidth = 150;

    /// <summary>
    ///   Are images placed in grid or coverflow style?
    /// </summary>
    bool _gridMode = true;

    int _itemsPerRow = 1; 

    /// <summary>
    /// Cache contains the image instances associated with file names which
    /// are currently visible
    /// </summary>
    private Dictionary<string, SpectrumImage> _imageCache = new Dictionary<string, SpectrumImage>();

    /// <summary>
    ///   Track when the user wants to view the latest and automatically move the view when a new item is added
    /// </summary>
    private bool _autoScrollToEnd;

    #endregion

    #region Constructor

    /// <summary>
    /// Ctor
    /// </summary>
    public VirtualizedCanvasGrid() {
      _gridMode = true;    
      SetValue(FileLocationsProperty, new ObservableCollection<string>());
    }
    #endregion

    #region Properties

    /// <summary>
    /// The real vertical offset
    /// </summary>
    private double _verticalOffset {
      get { return __verticalOffset; }
      set {
        //save where the user wanted to see
        if (value >= this.ExtentHeight - this.ViewportHeight) {
          this._autoScrollToEnd = true;
        }
        else {
          this._autoScrollToEnd = false;
        }

        __verticalOffset = value;

        // Ensure viable value
        __verticalOffset = System.Math.Min(__verticalOffset, ExtentHeight - ViewportHeight);
        __verticalOffset = System.Math.Max(__verticalOffset, 0);
      }
    }

    private double __verticalOffset = 0;

    #endregion

    #region DependencyProperties

    #region FileLocations

    /// <summary>
    /// The items source provided by a list
    /// </summary>
    public ObservableCollection<string> FileLocations {
      get { return (ObservableCollection<string>)GetValue(FileLocationsProperty); }
      set {
       
        SetValue(FileLocationsProperty, value);
        // OnFileLocationsPropertyChanged also calls this setter, so the handler is removed before
        // it is added to keep a single subscription. The previous collection is detached there.
        if (this.FileLocations != null) {
          this.FileLocations.CollectionChanged -= FileLocations_CollectionChanged;
          this.FileLocations.CollectionChanged += FileLocations_CollectionChanged;
        }

      }
    }

    double lastx;
    double lasty;

    void FileLocations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      //if the user wants to view the latest, autoscroll              
      if (_autoScrollToEnd == true) {
        //scroll all the way to the bottom
        this._verticalOffset = ExtentHeight;
      }

      //no matter what happens make sure the scroll info is up to date
      if (ScrollOwner != null) {
        ScrollOwner.InvalidateScrollInfo();
      }

      //repaint the image
      ProcessScroll();
    }

    /// <summary>
    /// The metadata default collection is created once here; each grid replaces it with its own
    /// collection in the constructor.
    /// </summary>
    public static readonly DependencyProperty FileLocationsProperty = DependencyProperty.Register(
      "FileLocations", typeof(ObservableCollection<string>), typeof(VirtualizedCanvasGrid), new PropertyMetadata(new ObservableCollection<string>(), OnFileLocationsPropertyChanged));

    private static void OnFileLocationsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      VirtualizedCanvasGrid grid = d as VirtualizedCanvasGrid;
      if (grid != null) {
        // Goes back through the CLR setter so bindings and styles, which call SetValue directly,
        // still attach the CollectionChanged handler.
        var oldLocations = e.OldValue as ObservableCollection<string>;
        if (oldLocations != null) {
          oldLocations.CollectionChanged -= grid.FileLocations_CollectionChanged;
        }
        grid.FileLocations = e.NewValue as ObservableCollection<string>;
      }
    }

    #endregion

    #endregion

    /// <summary>
    /// Internal width and height have changed, reposition items
    /// </summary>
    /// <param name="sizeInfo">
    /// </param>
    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) {
      // Skip layout while collapsed or not yet measured, since a zero height or width would give
      // zero items per row and zero visible rows.
      if (ActualWidth == 0 || ActualHeight == 0) {
        return;
      }

      // Reassigning runs the setter's clamp again, because the new ViewportHeight changes the
      // largest valid offset.
      _verticalOffset = _verticalOffset; //Ensure viable vertical offset

      // Determine how many items may be placed in the current size
      // prevent divide by zero
      if (_itemsPerRow == 0) _itemsPerRow = 1;
    


      //number per row
      var rows = (int)System.Math.Ceiling((double)this.ViewportHeight / (double)this._itemHeight) + 1;



      if (this._gridMode) {
        // Example: width 620 with 150-pixel items gives Floor(4.13) = 4 per row. A width under 150
        // gives 0 here, even after the guard above.
        _itemsPerRow = (int)System.Math.Floor((double)ActualWidth / (double)_itemWidth);

        _visibleItems = (int)(_itemsPerRow * rows);
       
      }
      else {
        //coverflow view
        _itemsPerRow = 1; //no difference..
        // Cover-flow shows at most 10 items, and fewer when the list is shorter.
        _visibleItems = System.Math.Min(10,FileLocations.Count);

      }

      // Position items within known size
      ProcessScroll();

      if (ScrollOwner != null) {
        ScrollOwner.InvalidateMeasure();
        ScrollOwner.InvalidateArrange();
        ScrollOwner.InvalidateScrollInfo();
      }

      base.OnRenderSizeChanged(sizeInfo);
    }
    int _visibleItems = 0;

    /// <summary>
    /// Call when scrolled or resized
    /// </summary>
    private void ProcessScroll() {

      if (FileLocations == null || FileLocations.Count == 0) {
        //nothing to draw
        this.MarkAllUnused();
        this.DeleteAllUnused();
        return;
      }
      //Make sure all the current visible items are still in the cache
      if (_gridMode) {

        ProcessScrollChangeGrid();
      }
      else {
        ProcessScrollChangeCoverFlow();
      }

    }

    private void ProcessScrollChangeCoverFlow() {
       // Uses the smaller side so the stacked images fit both directions.
       var dim     =  System.Math.Min(this.ActualWidth, this.ActualHeight);
      var startRow = (int)System.Math.Floor(_verticalOffset / _itemHeight); ;
      var start    = _itemsPerRow * startRow;


      //The gap to the start of the items
      lastx = 0;
      lasty = 0;
      this.MarkAllUnused();


      // Only 5 cards are laid out, with sizes 0.1, 0.2, 0.3, 0.4 and 0.5 of dim. Each later card
      // goes lower and sits above the earlier ones because of its Z-index.
      for (var i = 0; i < 5; i++) {
        if (i + start < this.FileLocations.Count) {
          SpectrumImage vis;
          var currentItem = FileLocations[i + start]; //includes the postfix which is the view cut index        


          //Create a new entry if not exist
          //Similar to get or create an image entry
          vis = this.GetOrCreate(currentItem);


          vis.Used = true;





          vis.Width = dim * (i + 1)/10d;//grow
          vis.Height = dim * (i + 1) / 10d;//grow


          vis.Visibility = Visibility.Visible;
          // Centres the card horizontally inside a dim-wide square.
          var tmpX = dim / 2 - vis.Width / 2;
         
          //row stacked grow slowly
          lasty += vis.Width/10;
          

          Canvas.SetLeft(vis, tmpX);

          Canvas.SetTop(vis, lasty);

          Panel.SetZIndex(vis, i);
        }



      }

      //and remove the not-seen anymore from display
      this.DeleteAllUnused();

    }

    private void ProcessScrollChangeGrid() {
      // The first row is the one the offset falls in. The remainder shifts every row up so the top
      // row is only partly shown. Example: offset 400 with height 150 gives startRow 2 and
      // remainder 100.
      var startRow = (int)System.Math.Floor(_verticalOffset / _itemHeight);
      var start = _itemsPerRow * startRow;
      var remainder = _verticalOffset - startRow * _itemHeight;

      this.MarkAllUnused();


      //The gap to the start of the items
      lastx = 0;
      lasty = 0;

      int vCounter = 0; //counter for how many items were added horiziontally
      // Past the end of the list the loop still advances vCounter checks but places nothing.
      for (var i = 0; i < _visibleItems; i++) {
        if (i + start < this.FileLocations.Count) {
          SpectrumImage vis;
          var currentItem = FileLocations[i + start]; //includes the postfix which is the view cut index

          vis = this.GetOrCreate(currentItem);
          vis.Used = true;

          
          Canvas.SetLeft(vis, lastx);
          Canvas.SetTop(vis, lasty - remainder);

          lastx += _itemWidth;
          vCounter++;
        }


        //if this is the last of the items horizontally
        //reset
        if (vCounter >= _itemsPerRow) {
          vCounter = 0;
          lastx = 0;

          lasty += _itemHeight;
        }
      }

      //and remove the not-seen anymore from display
      this.DeleteAllUnused();

    }

    /// <summary>
    /// Mark-and-sweep: every cached image starts unused, placing it marks it used, and
    /// DeleteAllUnused removes the rest.
    /// </summary>
    private void MarkAllUnused() {
      foreach (var kvp in _imageCache) {
        kvp.Value.Used = false;
      }
    }

    private void DeleteAllUnused() {
      // Keys are collected first because the dictionary cannot be changed while it is being
      // enumerated.
      List<string> lst = new List<string>();
      foreach (var kvp in _imageCache) {
        if (!kvp.Value.Used) {
          //remove from canvas
          this.Children.Remove(kvp.Value);

          //and collect for cache removal
          lst.Add(kvp.Key);
        }
      }

      foreach (var key in lst) {
        if (_imageCache.ContainsKey(key)) {
          Log.Debug(this.GetType(), "removing {0} ", key);
          var image = _imageCache[key];

          //remove from cache
          _imageCache.Remove(key);

          //do the disposing
          this.DisposeSpectrumImage(image);
        }
      }
    }

    private SpectrumImage GetOrCreate(string key) {
      SpectrumImage vis;
      // The cache key is the full file location string, so two equal entries in FileLocations
      // share one image and only the later position is kept.
      if (_imageCache.ContainsKey(key)) {
        vis = _imageCache[key];
      }
      else {
        Log.Debug(this.GetType(), "Create image {0}", key);

        //create new image
        vis = new SpectrumImage(this._itemWidth*0.9, this._itemWidth*0.9);
        vis.SpectrumFileLocation = key;
        _imageCache.Add(key, vis);
        this.Children.Add(vis);
      }
      return vis;
    }

    /// <summary>
    /// Some disposing
    /// </summary>
    /// <param name="image"></param>
    private void DisposeSpectrumImage(object image) {
       var tmp = image as SpectrumImage;
    if (image != null) {
       tmp.DisposeVisual();
       tmp.Dispose();
    }
    }

    #region IScrollInfo implementation



    /// <summary>
    /// Gets a value that indicates whether the scrolling content supports horizontal scrolling.
    /// </summary>
    public bool CanHorizontallyScroll {
      get {
        return false;
      }

      set {
        // Not reqired since we don't horiz scroll
      }
    }

    /// <summary>
    /// Gets a value that indicates whether the scrolling content supports vertical scrolling.
    /// </summary>
    public bool CanVerticallyScroll {
      get {
        return true;
      }

      set {
        // Not reqired since we vert scroll
      }
    }

    /// <summary>
    /// Gets the vertical size of the extent.
    /// </summary>
    public double ExtentHeight {
      get {
        // Full rows times the row height. Example: 10 items at 4 per row gives Ceiling(2.5) = 3
        // rows, so 450.
        return System.Math.Ceiling((double)FileLocations.Count / (double)_itemsPerRow) * _itemHeight;
      }
    }

    /// <summary>
    /// Gets the horizontal size of the extent.
    /// </summary>
    public double ExtentWidth {
      get {
        return  this.ActualWidth;
      }
    }

    /// <summary>
    /// Gets the horizontal offset of the scrolled content.
    /// </summary>
    public double HorizontalOffset {
      get {
        return 0;//horizontal scrolling not supported
      }
    }

    /// <summary>
    /// Scrolls down within content after a user clicks the down arrow button.
    /// </summary>
    public void LineDown() {
      if (this._gridMode) {

        // Grid line scrolling moves 10 pixels; cover-flow moves one whole item.
        _verticalOffset += 10;
      }
      else {
        _verticalOffset += _itemHeight;
      }

      ProcessScroll();
    }

    /// <summary>
    /// Scrolls left within content by one logical unit.
    /// </summary>
    public void LineLeft() {
      //nop
    }

    /// <summary>
    /// Scrolls right within content by one logical unit.
    /// </summary>
    public void LineRight() {
      //nop
    }

    /// <summary>
    /// Scrolls up within content after a user clicks the up arrow button.
    /// </summary>
    public void LineUp() {
      if (this._gridMode) {

        _verticalOffset -= 10;
      }
      else {
        // Shrinks every cached card by 10% over 0.3 seconds while moving it right and up. The
        // layout pass just after sets sizes that the running animations override until they end.
        for (var i = 0; i < _imageCache.Count; i++) {
          var image = _imageCache.ElementAt(i).Value;
          var anim2 = new System.Windows.Media.Animation.ThicknessAnimation(
            new Thickness(0, 0, 0, 0), new Thickness(10, -10, 0, 0), System.TimeSpan.FromSeconds(0.3));
          var anim = new System.Windows.Media.Animation.DoubleAnimation(image.Width, image.Width * 0.9, System.TimeSpan.FromSeconds(0.3));
          var anim2b = new System.Windows.Media.Animation.DoubleAnimation(image.Height, image.Height * 0.9, System.TimeSpan.FromSeconds(0.3));
          anim2.FillBehavior = FillBehavior.Stop;
          anim.FillBehavior = FillBehavior.Stop;
          anim2b.FillBehavior = FillBehavior.Stop;
          image.BeginAnimation(FrameworkElement.MarginProperty, anim2);
          image.BeginAnimation(FrameworkElement.WidthProperty, anim);
          image.BeginAnimation(FrameworkElement.HeightProperty, anim2b);
        }

        _verticalOffset -= _itemHeight;
      }

      ProcessScroll();
    }

    /// <summary>
    /// Allows scrolling so visual is maximally visible
    /// </summary>
    /// <param name="visual">
    /// visual to show max
    /// </param>
    /// <param name="rectangle">
    /// where to display
    /// </param>
    /// <returns>
    /// a visible rectangle
    /// </returns>
    public Rect MakeVisible(Visual visual, Rect rectangle) {
      // Never scrolls; the rectangle is returned unchanged.
      return rectangle;
    }

    /// <summary>
    /// Scrolls down within content after a user rolls the mouse wheel.
    /// </summary>
    public void MouseWheelDown() {
      this.LineDown();
    }

    /// <summary>
    /// Scrolls left within content after a user scrolls the mouse wheel.
    /// </summary>
    public void MouseWheelLeft() {
      //nop 
    }

    /// <summary>
    /// Scrolls right within content after a user scrolls the mouse wheel.
    /// </summary>
    public void MouseWheelRight() {
      //nop
    }

    /// <summary>
    /// Scrolls up within content after a user rolls the mouse wheel.
    /// </summary>
    public void MouseWheelUp() {
      this.LineUp();
    }

    /// <summary>
    /// Scrolls down within content by one page.
    /// </summary>
    public void PageDown() {
      _verticalOffset += ViewportHeight;

      ProcessScroll();
    }

    /// <summary>
    /// Scrolls left within content by one page.
    /// </summary>
    public void PageLeft() {
      //nop
    }

    /// <summary>
    /// Scrolls right within content by one page.
    /// </summary>
    public void PageRight() {
      //nop
    }

    /// <summary>
    /// Scrolls up within content by one page.
    /// </summary>
    public void PageUp() {
      _verticalOffset -= ViewportHeight;

      ProcessScroll();
    }

    private ScrollViewer _scrollOwner;

    /// <summary>
    /// Gets or sets a ScrollViewer element that controls scrolling behavior.
    /// </summary>
    public ScrollViewer ScrollOwner {
      get {
        return _scrollOwner;
      }

      set {
        _scrollOwner = value;
        // When the scroll owner is set then set the view at the very top
        if (_scrollOwner != null) {
          // Scroll to the top whenever a ScrollViewer takes ownership.
          _scrollOwner.ScrollToHome();
        }
      }
    }

    /// <summary>
    /// Sets the amount of horizontal offset.
    /// </summary>
    /// <param name="offset">
    /// The degree to which content is horizontally offset from the containing viewport.
    /// </param>
    public void SetHorizontalOffset(double offset) {
      //no horiz scrolling...
    }

    /// <summary>
    /// Sets the amount of vertical offset.
    /// </summary>
    /// <param name="offset">
    /// The degree to which content is vertically offset from the containing viewport.
    /// </param>
    public void SetVerticalOffset(double offset) {
      _verticalOffset = offset;

      ProcessScroll();
    }

    /// <summary>
    /// Gets the vertical offset of the scrolled content.
    /// </summary>
    public double VerticalOffset {
      get {
        return _verticalOffset;
      }
    }

    /// <summary>
    /// Gets the vertical size of the viewport for this content.
    /// </summary>
    public double ViewportHeight {
      get {
        return ActualHeight;
      }
    }

    /// <summary>
    /// Gets the horizontal size of the viewport for this content.
    /// </summary>
    public double ViewportWidth {
      get {
        return ActualWidth;
      }
    }

    #endregion
  }
}
