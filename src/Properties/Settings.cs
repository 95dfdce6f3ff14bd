/*
 * Application settings type; the editor window reads and saves its options through it.
 */
namespace Writespace.Dialogs.Properties {
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        public Settings() {
        }
    }
}
