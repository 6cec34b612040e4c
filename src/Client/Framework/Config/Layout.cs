using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PELDEBEX.Client.Config
{
    /// <summary>
    /// Keeps a control's layout, the size of each named control inside it, in a file per path and name
    /// under the user's settings folder.
    /// </summary>
    public sealed class Layout
    {
        private static readonly Layout s_instance = new Layout();

        private Layout()
        {
        }

        public static Layout InstanceOf() => s_instance;

        public void SaveLayout(string path, string name, Control control)
        {
            var file = FileOf(path, name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Named(control, "").Select(c => c.Key + "=" + c.Value.Width + "," + c.Value.Height));
        }

        /// <summary>Applies the saved layout; a control whose layout was never saved stays as it is.</summary>
        public void LoadLayout(string path, string name, Control control)
        {
            var file = FileOf(path, name);
            if (!File.Exists(file))
            {
                return;
            }
            var sizes = File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1].Split(','));
            foreach (var named in Named(control, ""))
            {
                if (sizes.TryGetValue(named.Key, out var size))
                {
                    named.Value.Size = new Size(int.Parse(size[0]), int.Parse(size[1]));
                }
            }
        }

        private static string FileOf(string path, string name) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PELDEBEX",
                path.Replace('\\', Path.DirectorySeparatorChar), name + ".layout");

        private static IEnumerable<KeyValuePair<string, Control>> Named(Control control, string prefix)
        {
            foreach (Control child in control.Controls)
            {
                if (string.IsNullOrEmpty(child.Name))
                {
                    continue;
                }
                var key = prefix + child.Name;
                yield return new KeyValuePair<string, Control>(key, child);
                foreach (var inner in Named(child, key + "/"))
                {
                    yield return inner;
                }
            }
        }
    }
}
