/*
 * Internal contract with one method, called to signal that data was reverted.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace InstrumentView.Controls
{
    internal interface IDataGridValidation
    {
        void FireEventOnRevertedData();
    }
}
