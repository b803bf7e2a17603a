using System.Collections.Generic;
using Microsoft.Win32;

namespace getTemplatesList.Forms
{
    /// <summary>
    /// One keyboard shortcut stored under Software\MCUtil\Shortcuts: the value name is Name (the
    /// item's location, or an App's command) and the data is "Type|DisplayName|ShortcutKey".
    /// </summary>
    public class ShortcutInfo
    {
        internal const string RegistryPath = @"Software\MCUtil\Shortcuts";

        public string Name { get; set; }
        public string Type { get; set; }
        public string DisplayName { get; set; }
        public string ShortcutKey { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// Every stored shortcut; values that are not "Type|DisplayName|ShortcutKey" are skipped.
        /// </summary>
        internal static List<ShortcutInfo> ReadAll()
        {
            var shortcuts = new List<ShortcutInfo>();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                    {
                        string[] parts = (key.GetValue(name)?.ToString() ?? "").Split('|');
                        if (parts.Length < 3) continue;
                        shortcuts.Add(new ShortcutInfo
                        {
                            Name = name,
                            Type = parts[0],
                            DisplayName = parts[1],
                            ShortcutKey = parts[2]
                        });
                    }
                }
            }
            return shortcuts;
        }
    }
}
