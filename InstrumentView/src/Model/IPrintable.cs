/*
 * Declares a displayable object that can render itself as an Image, optionally at a given size or
 * in printer-friendly form, plus a delegate type that receives a count of missed frames.
 */
using System.Windows.Controls;
using Caliburn.Micro;

namespace InstrumentView.Model
{
    public delegate void OnMissedFramesDelegate(uint nrOfMissedFramess);

    public interface IPrintable : IHaveDisplayName
    {
        Image GetImage();
        Image GetImage(int width, int height);
        Image GetImage(int width, int height, bool PrinterFriendly);
    }
}
