using System.Configuration;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;


namespace Writespace.Dialogs.Properties {
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Empty constructor; every stored value the editor window reads is reached through
        /// Settings.Default, and changes persist only after Save is called.
        /// </summary>
        public Settings() {
        }
    }
}
