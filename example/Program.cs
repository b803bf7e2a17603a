// Example host: does Excel's and Add-in Express's part and no more. It creates the add-in's
// module as Add-in Express does when Excel starts (there is no Excel here, so the host
// application is null), shows one button per ribbon button of the module, and hands key presses
// to the module's keyboard shortcuts. A caption given on the command line is clicked at once.
using System;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace ExampleHost
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var module = new getTemplatesList.AddinModule();
            module.Connect(null);

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (ADXRibbonButton ribbonButton in module.RibbonButtons)
            {
                var button = new Button { Text = ribbonButton.Caption, AutoSize = true };
                button.Click += (s, e) =>
                {
                    // Excel reports a failing ribbon handler and carries on; so does this host.
                    try
                    {
                        ribbonButton.Click();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, ribbonButton.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };
                panel.Controls.Add(button);
            }

            var host = new Form { Text = "Example host", Width = 640, Height = 200, KeyPreview = true };
            host.Controls.Add(panel);
            host.KeyDown += (s, e) => e.Handled = module.ProcessShortcut(e.KeyData);
            if (args.Length > 0)
            {
                host.Shown += (s, e) => module.RibbonButtons.First(b => b.Caption == args[0]).Click();
            }
            Application.Run(host);
        }
    }
}
