using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;


namespace Writespace.Dialogs.Example
{
    /// <summary>
    /// A host for TextEditorWindow: edits the text file named by its one argument, full screen, and
    /// handles the window's Save, Open and ToggleMonitor events.
    /// </summary>
    public static class Program
    {
        private static TextEditorWindow _editor;
        private static string _path;
        private static bool _onSecondScreen;

        [STAThread]
        public static void Main(string[] args)
        {
            var application = new Application();
            _path = args.Length > 0 ? args[0] : null;
            _editor = new TextEditorWindow
            {
                WindowStyle = WindowStyle.None,
                WindowState = WindowState.Maximized
            };
            _editor.Loaded += Editor_Loaded;
            _editor.Save += Editor_Save;
            _editor.Open += Editor_Open;
            _editor.ToggleMonitor += Editor_ToggleMonitor;
            application.Run(_editor);
        }

        /// <summary>
        /// The text is set once the window is laid out, after its own Loaded handler, since setting
        /// Text refreshes the status line from the caret's line.
        /// </summary>
        private static void Editor_Loaded(object sender, RoutedEventArgs e)
        {
            if (File.Exists(_path))
                _editor.Text = File.ReadAllText(_path);
        }

        private static void Editor_Save(object sender, EventArgs e)
        {
            if (_path == null)
            {
                var dialog = new SaveFileDialog();
                if (dialog.ShowDialog(_editor) != true)
                    return;
                _path = dialog.FileName;
            }

            File.WriteAllText(_path, _editor.Text);
            _editor.IsModified = false;
            _editor.Status = "Saved " + Path.GetFileName(_path);
        }

        private static void Editor_Open(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog(_editor) != true)
                return;

            _path = dialog.FileName;
            _editor.Text = File.ReadAllText(_path);
            _editor.IsModified = false;
        }

        /// <summary>
        /// Moves the window to the screen right of the primary one and back; with one screen it stays.
        /// </summary>
        private static void Editor_ToggleMonitor(object sender, EventArgs e)
        {
            if (SystemParameters.VirtualScreenWidth <= SystemParameters.PrimaryScreenWidth)
                return;

            _onSecondScreen = !_onSecondScreen;
            _editor.WindowState = WindowState.Normal;
            _editor.Left = _onSecondScreen ? SystemParameters.PrimaryScreenWidth : 0;
            _editor.Top = 0;
            _editor.WindowState = WindowState.Maximized;
        }
    }
}
