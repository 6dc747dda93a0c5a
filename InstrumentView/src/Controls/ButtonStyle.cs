/*
 * Declares five named button style values; nothing here interprets them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace InstrumentView.Controls
{
    public enum ButtonStyle
    {
        TopMenu, Menu, ArrowMenu, FoldoutMenu, IconButton
    }

}
