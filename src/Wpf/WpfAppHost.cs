/*
 * Shows WPF windows from a host that may not run a WPF Application of its own. The first Show or
 * ShowDialog call obtains the Application and merges the theme dictionary into it once. The window
 * is then owned by a native handle or, for modal dialogs only, by the active WPF window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace getTemplatesList.Wpf
{
    internal static class WpfAppHost
    {
        private static readonly object SyncRoot = new object();
        private static Application application;
        private static bool resourcesLoaded;

        private static Application CurrentApplication
        {
            get
            {
                // Double-checked locking: the fast path skips the lock once the field is set, and
                // the check inside the lock stops two threads from both creating an Application.
                if (application != null) return application;
                lock (SyncRoot)
                {
                    if (application == null)
                    {
                        // An existing Application is reused, with its own shutdown mode, because
                        // only one may exist per AppDomain. Explicit shutdown keeps one created
                        // here alive after its last window closes.
                        application = Application.Current ?? new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
                    }
                    return application;
                }
            }
        }

        public static void ShowDialog(Window window, IntPtr ownerHandle)
        {
            if (window == null) throw new ArgumentNullException(nameof(window));
            EnsureApplication();

            if (ownerHandle != IntPtr.Zero)
            {
                var helper = new WindowInteropHelper(window)
                {
                    Owner = ownerHandle
                };
            }
            else
            {
                // Without a native handle, the first active window of the current Application
                // becomes the owner, if there is one; Show has no such fallback.
                var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
                if (owner != null)
                {
                    window.Owner = owner;
                }
            }

            // An owner set through WindowInteropHelper does not fill window.Owner, so a nonzero
            // handle leads to CenterScreen; CenterOwner is used only with a WPF owner.
            if (window.Owner == null)
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            window.ShowDialog();
        }

        public static void Show(Window window, IntPtr ownerHandle)
        {
            if (window == null) throw new ArgumentNullException(nameof(window));
            EnsureApplication();

            if (ownerHandle != IntPtr.Zero)
            {
                new WindowInteropHelper(window).Owner = ownerHandle;
            }

            window.Show();
        }

        private static void EnsureApplication()
        {
            var app = CurrentApplication;

            if (!resourcesLoaded)
            {
                // The flag is set before loading and reset if loading throws, so a failed attempt
                // is retried on the next call while the exception still reaches the caller.
                resourcesLoaded = true;
                try
                {
                    var themeDictionary = new ResourceDictionary
                    {
                        Source = new Uri("pack://application:,,,/getTemplatesList;component/Wpf/Theme/SmartWinTheme.xaml", UriKind.Absolute)
                    };

                    // Skips the add when a dictionary with the same source is already merged, such
                    // as in a reused Application that loaded the theme itself.
                    bool alreadyMerged = app.Resources.MergedDictionaries.Any(rd => rd.Source != null && rd.Source.Equals(themeDictionary.Source));
                    if (!alreadyMerged)
                    {
                        app.Resources.MergedDictionaries.Add(themeDictionary);
                    }
                }
                catch
                {
                    resourcesLoaded = false;
                    throw;
                }
            }
        }
    }
}
