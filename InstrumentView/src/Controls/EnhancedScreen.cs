using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace InstrumentView.Controls
{
    public class EnhancedScreen:Screen
    {
        private const int ScrollPadding = 10;

        /// <summary>
        /// Controls whether the workspace item is activated
        /// </summary>
        public bool Active
        {
            // Setting true asks the parent conductor to activate this screen. Setting false, or
            // having no conductor parent, does nothing.
            get { return IsActive; }
            set
            {
                var wp = Parent as IConductor;
                if (wp != null)
                {
                    if (value) wp.ActivateItemAsync(this);
                }
            }
        }

        protected override async Task OnActivatedAsync(CancellationToken cancellationToken)
        {
            await base.OnActivatedAsync(cancellationToken);
            // Active reads IsActive, so a change is raised after each activation and deactivation
            // to refresh bindings.
            NotifyOfPropertyChange(() => Active);
        }

        /// <summary>
        /// Caliburn.Micro 5 clears IsActive only after OnDeactivateAsync, so the change of Active is
        /// raised once it is deactivated.
        /// </summary>
        public EnhancedScreen()
        {
            Deactivated += (sender, e) =>
            {
                NotifyOfPropertyChange(() => Active);
                return Task.CompletedTask;
            };
        }

        /// <summary>
        /// Controls the display name, cutting characters off the beginning if 
        /// longer than 16
        /// </summary>
        public string DisplayName
        {
            get
            {
                string name = base.DisplayName;
                // Names longer than 16 keep their last 13 characters behind "...", 16 in total.
                // Example: a 20 character name loses its first 7. This property hides the base, so
                // code using the Screen type sees the full name.
                if (name.Length>16)
                {
                    name = string.Format("...{0}", name.Substring(name.Length - 13));
                }
                return name;
            }
            set
            {
                base.DisplayName = value;
            }
        }

        /// <summary>
        /// Provides the display name without character length capping
        /// </summary>
        public string FullDisplayName
        {
            get
            {
                return base.DisplayName;
            }
            set
            {
                base.DisplayName = value;
            }
        }
    }
}
