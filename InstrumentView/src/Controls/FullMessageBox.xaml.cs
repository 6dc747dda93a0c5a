/*
 * Declares the button combinations a message dialog can offer and the result values it can report
 * back.
 */
using System.Windows;
using System.Windows.Controls;

namespace InstrumentView.Controls
{
    public enum FullMessageBoxButton
    {
        OK,
        Cancel,
        OKCancel,
        YesNo,
        YesNoCancel,
        YesNoToAll,
        YesNoToAllCancel,
        YesToAllNo,
        YesToAllNoCancel,
        YesToAllNoToAll,
        YesToAllNoToAllCancel
    }

    public enum FullMessageBoxResult
    {
        Cancel,
        No,
        NoToAll,
        /// <summary>
        /// None is a possible result even though no button combination above offers it.
        /// </summary>
        None,
        OK,
        Yes,
        YesToAll,
    }

}
