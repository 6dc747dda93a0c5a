/*
 * Mirrors the instrument's screen while this screen is active: RemoteDisplay starts on activation
 * and stops on deactivation. Each NewImageReady raises a change of Image, so the view reads the
 * latest DisplayImage. Key codes from the view go straight to RemoteDisplay.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using Caliburn.Micro;
using InstrumentView.Model;

namespace InstrumentView.ViewModels
{
    /// <summary>
    /// The instrument's screen, mirrored while the dialog is open; keys pressed in it are sent to
    /// the instrument.
    /// </summary>
    public class RemoteDisplayViewModel : Screen
    {
        private readonly RemoteDisplay _remoteDisplay = new RemoteDisplay();
        private bool _imageReceived;

        public RemoteDisplayViewModel()
        {
            DisplayName = "Remote display";
            _remoteDisplay.NewImageReady += () =>
            {
                _imageReceived = true;
                NotifyOfPropertyChange(() => Image);
            };
        }

        public ImageSource Image
        {
            // Null until the first NewImageReady has arrived.
            get { return _imageReceived ? _remoteDisplay.DisplayImage : null; }
        }

        public void TransmitKey(int keyId)
        {
            _remoteDisplay.TransmitKey(keyId);
        }

        protected override async Task OnActivatedAsync(CancellationToken cancellationToken)
        {
            await base.OnActivatedAsync(cancellationToken);
            _remoteDisplay.Start();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            _remoteDisplay.Stop();
            await base.OnDeactivateAsync(close, cancellationToken);
        }
    }
}
