/*
 * A DataGrid that adds Cut and Paste commands, nulls bound cell values on Delete, mirrors its
 * selection into a dependency property, and rescales visible columns whenever its rendered size
 * changes. Resizing keeps the last handled width and vertical scroll bar state in two fields that
 * ResizeGrid updates by reference, so each pass scales relative to the previous one. Paste writes
 * parsed clipboard rows from the top-left selected cell, and Cut is the base Copy followed by this
 * class's Delete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using InstrumentView.Helpers;

namespace InstrumentView.Controls
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public class EditorDataGrid : DataGrid
    {
        private int prevWidth = 0;
        private Visibility prevScrollVisibility = Visibility.Collapsed;
        public List<object> _selectedItemsList = new List<object>();

        public EditorDataGrid()
        {
            // Instance bindings apply to this EditorDataGrid. They add Cut and Paste handling next
            // to the base grid's built-in Copy and Delete.
            CommandBindings.Add(
                  new CommandBinding(ApplicationCommands.Paste,
                  OnExecutedPaste,
                  OnCanExecutePaste));
            CommandBindings.Add(
                  new CommandBinding(ApplicationCommands.Cut,
                  OnExecutedCut,
                  OnCanExecuteCut));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // The fields go by reference, so ResizeGrid records the width and scroll bar state it
            // last handled.
            ResizeGrid(ref prevWidth, ref prevScrollVisibility);
        }

        /// <summary>
        /// Depth-first search that tests each child before descending into it; returns the first
        /// element of the requested type, or null when none exists.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
    where childItem : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;

                var childOfChild = FindVisualChild<childItem>(child);
                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }

        public void ResizeGrid(ref int prevWidth, ref Visibility prevScrollVisibility)
        {
            var scrollViewer = FindVisualChild<ScrollViewer>(this);

            // The scroll bar state is checked too, because the bar appearing or disappearing
            // changes the usable width without resizing the grid.
            if ((prevWidth == ActualWidth) && (prevScrollVisibility == scrollViewer.ComputedVerticalScrollBarVisibility)) return; // if the grid width didn't change bail out

            int rowHeaderWidth = (int)Math.Round(RowHeaderActualWidth);

            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                // While the vertical bar is shown, its system width less 5 is counted with the row
                // header as space the columns cannot use.
                rowHeaderWidth += System.Windows.Forms.SystemInformation.VerticalScrollBarWidth - 5;
            }
            prevScrollVisibility = scrollViewer.ComputedVerticalScrollBarVisibility;

            var columnsWidthSum = 0.0;
            var minColumnsWidthSum = 0.0;
            var availColumnsWidthSum = 0.0;
            var lastColumn = (DataGridColumn)null;

            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].Visibility == Visibility.Visible)
                {
                    minColumnsWidthSum += Columns[i].MinWidth;
                    columnsWidthSum += Columns[i].ActualWidth;
                    lastColumn = Columns[i];
                }
            }

            // If the visible columns cannot all fit at their minimum widths, nothing is resized
            // and prevWidth is not updated.
            if (ActualWidth < minColumnsWidthSum + rowHeaderWidth) return; // not resize columns

            var scalingRatio = 0.0;

            // On first load columns scale to fill the space beside the header; later they scale by
            // the change in usable width, e.g. prevWidth 500, header 20, ActualWidth 620 gives 600
            // / 480 = 1.25.
            if (prevWidth == 0)
            {
                scalingRatio = (ActualWidth - rowHeaderWidth) / columnsWidthSum; //first load
            }
            else
            {
                scalingRatio = (ActualWidth - rowHeaderWidth) / (prevWidth - rowHeaderWidth); // resizing
            }

            // While growing, columns that still overflow the grid are not scaled up; only the new
            // width is recorded.
            if (ActualWidth > prevWidth && columnsWidthSum + rowHeaderWidth > ActualWidth)
            {
                prevWidth = (int)ActualWidth;
                return;
            }

            for (int i = 0; i < Columns.Count; i++)
            {
                if (Columns[i].Visibility == Visibility.Visible)
                {
                    // Columns 200 and 280 wide with ratio 1.25 become 250 and 350; no column is
                    // set below its MinWidth.
                    var newWidth = Columns[i].ActualWidth * scalingRatio;
                    Columns[i].Width = Math.Max(newWidth, Columns[i].MinWidth);
                    availColumnsWidthSum += Columns[i].ActualWidth;
                }
            }

            if (lastColumn == null) return; // we don't need to fill blank space
            // The last visible column is set to the grid width minus the header and the other
            // visible columns' widths, never below its MinWidth.
            var lastColumnNewWidth = ActualWidth - availColumnsWidthSum + lastColumn.ActualWidth - rowHeaderWidth; // last column fills the grid if width of columns < width of grid
            lastColumn.Width = Math.Max(lastColumnNewWidth, lastColumn.MinWidth);
            prevWidth = (int)ActualWidth;
        }

        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            // When an edit ends, a row item implementing IDataGridValidation is notified after the
            // base grid has processed the edit.
            var validationList = e.Row.Item as IDataGridValidation;
            if (validationList != null)
            {
                validationList.FireEventOnRevertedData();
            }
        }

        protected virtual void OnCanExecuteCut(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CurrentCell != null;
            e.Handled = true;
        }

        protected virtual void OnExecutedCut(object sender, ExecutedRoutedEventArgs e)
        {
            // Cut is the base grid's copy to the clipboard followed by this class's delete, which
            // also nulls the bound values.
            this.OnExecutedCopy(e);
            this.OnExecutedDelete(e);
        }

        protected virtual void OnCanExecutePaste(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CurrentCell != null;
            e.Handled = true;
        }

        protected virtual void OnExecutedPaste(object sender, ExecutedRoutedEventArgs args)
        {
            // The paste corner is the smallest item index and display index among selected cells;
            // with nothing selected it stays past the last row, so nothing is pasted.
            List<string[]> result = ClipboardHelper.ParseClipboardData();
            int itemsCount = Items.Count;
            int colCount = Columns.Count;
            int minRowIndex = itemsCount;
            int minColIndex = colCount;
            foreach (DataGridCellInfo cell in SelectedCells)
            {
                minRowIndex = Math.Min(minRowIndex, Items.IndexOf(cell.Item));
                minColIndex = Math.Min(minColIndex, cell.Column.DisplayIndex);
            }

            // Clipboard cells are clipped at the grid's edge: a 3 by 2 block pasted at row 2,
            // column 1 of a 4-row, 2-column grid fills rows 2 and 3 of column 1 only.
            for (int iRowCntr = 0, iRowIndex = minRowIndex; iRowIndex < itemsCount
                      && iRowCntr < result.Count; iRowIndex++, iRowCntr++)
            {
                for (int iColCntr = 0, iColIndex = minColIndex; iColIndex < colCount
                    && iColCntr < result[iRowCntr].Length; iColIndex++, iColCntr++)
                {
                    // Columns are addressed by display index, so the paste follows the visible
                    // column order.
                    DataGridColumn column = this.ColumnFromDisplayIndex(iColIndex);
                    column.OnPastingCellClipboardContent(
                            this.Items[iRowIndex], result[iRowCntr][iColCntr]);
                }
            }
        }

        protected override void OnCanExecuteDelete(CanExecuteRoutedEventArgs e)
        {
            base.OnCanExecuteDelete(e);
            // Set after the base call, so a valid current cell on a grid that is not read-only
            // decides CanExecute, also when only cells are selected.
            e.CanExecute = !IsReadOnly && CurrentCell.IsValid;
            e.Handled = true;
        }
        protected override void OnExecutedDelete(ExecutedRoutedEventArgs e)
        {
            // After the base delete, each selected cell in a column with a plain Binding has its
            // source property set to null through BindingHelper.
            base.OnExecutedDelete(e);
            foreach (DataGridCellInfo cell in this.SelectedCells)
            {
                DataGridBoundColumn column = cell.Column as DataGridBoundColumn;
                if (column != null)
                {
                    Binding binding = column.Binding as Binding;
                    if (binding != null)
                    {
                        BindingHelper.SetSource(cell.Item, binding, null);
                    }
                }
            }
        }

        public static readonly DependencyProperty SelectedItemsListProperty = DependencyProperty.Register("SelectedItemsList", typeof(List<object>),
                                                                                                           typeof(EditorDataGrid), new PropertyMetadata(new List<object>()));

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // Applies only the change carried by the event, removing deselected items and
            // appending newly selected ones, before the base selection handling runs.
            foreach (var removedItem in e.RemovedItems)
            {
                _selectedItemsList.Remove(removedItem);
            }

            foreach (var addedItem in e.AddedItems)
            {
                _selectedItemsList.Add(addedItem);
            }

            SelectedItemsList = _selectedItemsList;
            base.OnSelectionChanged(e);
        }

        public object SelectedItemsList
        {
            get { return GetValue(SelectedItemsListProperty); }
            set { SetValue(SelectedItemsListProperty, value); }
        }
    }
}
