// Stand-in for Add-in Express (namespace AddinExpress.MSO), the framework that loads the add-in
// into Excel; it is not served here. It holds only what AddinModule and the example host use: the
// module with its host application and start-up event, ribbon buttons and keyboard shortcuts.
// The host (Excel, or example/ here) creates the module, calls Connect, clicks ribbon buttons and
// hands key presses to ProcessShortcut.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXAction_EventHandler(object sender);

    public class ADXAddinModule : Component
    {
        /// <summary>Holds the module's ribbon buttons and keyboard shortcuts.</summary>
        protected readonly IContainer components = new Container();

        protected ADXAddinModule()
        {
            CurrentInstance = this;
        }

        public static ADXAddinModule CurrentInstance { get; private set; }

        /// <summary>The host's application object; null when there is no host program.</summary>
        public object HostApplication { get; private set; }

        public event EventHandler AddinStartupComplete;

        public IEnumerable<ADXRibbonButton> RibbonButtons => components.Components.OfType<ADXRibbonButton>();

        public IEnumerable<ADXKeyboardShortcut> KeyboardShortcuts => components.Components.OfType<ADXKeyboardShortcut>();

        /// <summary>Called by the host once it has loaded the module.</summary>
        public void Connect(object hostApplication)
        {
            HostApplication = hostApplication;
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the action of the first enabled shortcut whose text (such as "Ctrl+1") names the
        /// pressed keys. Returns false when none does.
        /// </summary>
        public bool ProcessShortcut(Keys keyData)
        {
            var converter = new KeysConverter();
            foreach (ADXKeyboardShortcut shortcut in KeyboardShortcuts.ToList())
            {
                if (!shortcut.Enabled || string.IsNullOrEmpty(shortcut.ShortcutText)) continue;
                Keys keys;
                try
                {
                    keys = (Keys)converter.ConvertFromInvariantString(shortcut.ShortcutText);
                }
                catch (Exception)
                {
                    continue;
                }
                if (keys == keyData)
                {
                    shortcut.RaiseAction();
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) components.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ADXRibbonButton : Component
    {
        public ADXRibbonButton(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }

        public event EventHandler OnClick;

        /// <summary>Called by the host when the user clicks the button.</summary>
        public void Click()
        {
            OnClick?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ADXKeyboardShortcut : Component
    {
        public ADXKeyboardShortcut(IContainer container)
        {
            container.Add(this);
        }

        public string ShortcutText { get; set; }

        public bool Enabled { get; set; } = true;

        public event ADXAction_EventHandler Action;

        internal void RaiseAction()
        {
            Action?.Invoke(this);
        }
    }
}
