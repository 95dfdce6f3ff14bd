/*
 * A WPF editor window built around one text box. Its handlers watch keys, the mouse and focus. A
 * Ctrl flag, set on key-down and cleared on key-up, turns later keys into shortcuts for search,
 * go-to, Save, Open and ToggleMonitor. Layout, font, colours, alignment and spell-check language
 * come from the settings. They are applied at load and again after the options dialog closes. Zoom
 * and splitter changes are saved back at once. A status label shows the caret line and column and
 * a word count, and labels fade from the text colour to transparent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace Writespace.Dialogs
{
    /// <summary>
    /// Interaction logic for TextEditorWindow.xaml
    /// </summary>
    public partial class TextEditorWindow
    {
        /// <summary>
        /// Raised from Ctrl+S with null event args; this class does no file work of its own.
        /// </summary>
        public delegate void SaveEventHandler(object sender, EventArgs e);
        public event SaveEventHandler Save;

        /// <summary>
        /// Raised from Ctrl+O with null event args.
        /// </summary>
        public delegate void OpenEventHandler(object sender, EventArgs e);
        public event OpenEventHandler Open;

        /// <summary>
        /// Raised from Ctrl+M with null event args.
        /// </summary>
        public delegate void ToggleMonitorEventHandler(object sender, EventArgs e);
        public event ToggleMonitorEventHandler ToggleMonitor;

        /// <summary>
        /// Set by a Ctrl key-down and cleared by Ctrl key-up, text box focus, closing a panel, or a
        /// shortcut firing. KeyDown and the wheel zoom read it to recognise Ctrl combinations.
        /// </summary>
        private bool _controlPressed;
        /// <summary>
        /// Loaded from settings, then changed in steps of 2 by Ctrl+wheel. It grows only while
        /// below 64 and shrinks only while above 6, so 62 goes to 64 and then stops.
        /// </summary>
        private int _fontSize = 16;
        /// <summary>
        /// Last confirmed search term. When it is null or empty, F3 opens the search panel instead
        /// of repeating.
        /// </summary>
        private string _searchFor;

        public TextEditorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set true by any text change or any key that is not a shortcut. Only the Text setter can
        /// leave it false, by restoring the value it held before.
        /// </summary>
        public bool IsModified { get; set; }
        /// <summary>
        /// Stored for callers; nothing in this class reads it.
        /// </summary>
        public string ParentId { get; set; }

        public string Text
        {
            get { return MyTextBox.Text; }
            set
            {
                // Setting the text is no edit, so IsModified stays as it was.
                var isModified = IsModified;
                MyTextBox.Text = value;
                // The assignment above raises TextChanged, which sets IsModified true. Restoring
                // the saved value undoes that, and the position label then flashes.
                IsModified = isModified;
                UpdateRowCol(true);
            }
        }

        /// <summary>
        /// Null or empty turns spell checking off but leaves the previous Language in place.
        /// </summary>
        public string EditorLanguage
        {
            get { return MyTextBox.Language.IetfLanguageTag; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    MyTextBox.Language = XmlLanguage.GetLanguage(value);
                    MyTextBox.SpellCheck.IsEnabled = true;
                }
                else
                    MyTextBox.SpellCheck.IsEnabled = false;
            }
        }

        /// <summary>
        /// Write-only. Each assignment restarts the 4-second fade, even for an empty string.
        /// </summary>
        public string Status
        {
            set
            {
                StatusLabel.Content = value;
                AnimateControl(StatusLabel, TimeSpan.FromSeconds(4));
            }
        }

        #region Form events

        /// <summary>
        /// Settings go first, so the text box already has its font and margin when it takes focus
        /// and the position is shown.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyValuesFromSettings();
            MyTextBox.Focus();
            Status = "";
            UpdateRowCol(true);
        }

        /// <summary>
        /// Runs at load and after the options dialog. The first value that fails to parse shows the
        /// exception in a message box. Settings before it stay applied and those after it are
        /// skipped.
        /// </summary>
        private void ApplyValuesFromSettings()
        {
            try
            {
                TopRow.Height = new GridLength(Properties.Settings.Default.MarginTop);
                MyTextBox.FontSize = _fontSize = Properties.Settings.Default.FontSize;
                MyTextBox.FontFamily = new FontFamily(Properties.Settings.Default.FontFamily);
                // The margin string goes through GridLengthConverter. MaxWidth then caps the
                // column at a third of the window, e.g. 300 px in a 900 px window.
                Column1.Width = (GridLength) new GridLengthConverter().ConvertFromString(Properties.Settings.Default.Margin);
                Column1.MaxWidth = ActualWidth/3;
                MyTextBox.Background = (SolidColorBrush) new BrushConverter().ConvertFromString(Properties.Settings.Default.BackgroundColor);
                MyTextBox.Foreground = (SolidColorBrush) new BrushConverter().ConvertFromString(Properties.Settings.Default.Color);
                MyTextBox.CaretBrush = (SolidColorBrush) new BrushConverter().ConvertFromString(Properties.Settings.Default.Color);
                MyTextBox.TextAlignment = (TextAlignment) Enum.Parse(typeof (TextAlignment), Properties.Settings.Default.TextAlign);
                EditorLanguage = Properties.Settings.Default.Language;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// The Ctrl branch depends on an earlier Ctrl key-down having set the flag. A fired
        /// shortcut clears it, so each further shortcut needs Ctrl pressed again. Keys with no
        /// case, and Ctrl+N, do nothing and leave the flag set.
        /// </summary>
        private void MyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (_controlPressed)
            {
                switch (e.Key)
                {
                    case Key.F:
                        ShowSearchDialog();
                        _controlPressed = false;
                        e.Handled = true;
                        break;
                    case Key.G:
                        ShowGotoDialog();
                        _controlPressed = false;
                        e.Handled = true;
                        break;
                    case Key.M:
                        ToggleMonitor(this, null);
                        _controlPressed = false;
                        e.Handled = true;
                        break;
                    case Key.S:
                        Save(this, null);
                        _controlPressed = false;
                        e.Handled = true;
                        break;
                    case Key.O:
                        Open(this, null);
                        _controlPressed = false;
                        e.Handled = true;
                        break;
                    case Key.N:
                        break;
                }
            }
            else
                switch (e.Key)
                {
                    case Key.F4:
                        ShowOptionsDialog();
                        return;
                    case Key.F3:
                        if (!string.IsNullOrEmpty(_searchFor))
                            Search();
                        else
                            ShowSearchDialog();
                        return;
                    case Key.LeftCtrl:
                        _controlPressed = true;
                        return;
                    case Key.RightCtrl:
                        _controlPressed = true;
                        return;
                    case Key.Escape:
                        Close();
                        return;
                    // Every other key, arrows included, marks the text modified.
                    default:
                        IsModified = true;
                        return;
                }
        }

        private void MyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Edits the text box handles itself (paste, cut, undo, Backspace, Delete) never reach
            // MyTextBox_KeyDown, so every change of the text marks it modified here.
            IsModified = true;
        }

        /// <summary>
        /// Runs before the key takes effect, so the label shows the earlier caret; KeyUp refreshes
        /// it afterwards.
        /// </summary>
        private void MyTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UpdateRowCol(false);
        }

        private void UpdateRowCol(bool animate)
        {
            var line = MyTextBox.GetLineIndexFromCharacterIndex(MyTextBox.CaretIndex);
            var col = MyTextBox.CaretIndex - MyTextBox.GetCharacterIndexFromLineIndex(line);
            var count = Text.WordCount();
            RowCol.Content = string.Format("Ln {0} Col {1} Words {2}",line + 1, col + 1, count);

            if (animate)
                AnimateControl(RowCol, TimeSpan.FromSeconds(1.5));
        }

        private void MyTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            UpdateRowCol(false);
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                _controlPressed = false;
        }

        /// <summary>
        /// Without Ctrl the event is left unhandled, so the text scrolls normally. With Ctrl every
        /// wheel event writes the settings, even when the size is already at a limit. Handled stops
        /// the scroll.
        /// </summary>
        private void MyTextBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!_controlPressed)
                return;

            if (e.Delta > 0 && _fontSize < 64)
                _fontSize += 2;

            if (e.Delta < 0 && _fontSize > 6)
                _fontSize -= 2;

            MyTextBox.FontSize = _fontSize;

            Properties.Settings.Default.FontSize = _fontSize;
            Properties.Settings.Default.Save();
            e.Handled = true;
        }

        private void MyTextBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            UpdateRowCol(false);
        }

        /// <summary>
        /// Modal; the settings are re-read afterwards to pick up whatever the dialog stored.
        /// </summary>
        private void ShowOptionsDialog()
        {
            var options = new OptionsWindow();
            options.ShowDialog();
            ApplyValuesFromSettings();
        }

        /// <summary>
        /// Clearing the flag here means a Ctrl key-up that landed in a panel can't leave it set.
        /// </summary>
        private void MyTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            _controlPressed = false;
            SearchPanel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Also called with null arguments from SearchBox_KeyDown on Return.
        /// </summary>
        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel.Visibility = Visibility.Hidden;
            MyTextBox.Focus();
            _searchFor = SearchBox.Text;
            Search();
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                SearchButton_Click(null, null);

            if (e.Key == Key.Escape)
            {
                _controlPressed = false;
                SearchPanel.Visibility = Visibility.Hidden;
                MyTextBox.Focus();
            }
        }

        /// <summary>
        /// Selected text prefills the box, and selecting all lets typing replace it. The margin
        /// sets the panel's top-left 150 left of and 75 above the window centre.
        /// </summary>
        private void ShowSearchDialog()
        {
            if (!string.IsNullOrEmpty(MyTextBox.SelectedText))
                SearchBox.Text = MyTextBox.SelectedText;

            SearchBox.SelectAll();
            SearchPanel.Margin = new Thickness(ActualWidth/2 - 150, ActualHeight/2 - 75, 0, 0);
            SearchPanel.Visibility = Visibility.Visible;
            SearchBox.Focus();
        }

        /// <summary>
        /// Case-insensitive search on invariant lower-case copies. It starts one past the caret, so
        /// a match at the caret is skipped. If nothing follows, it wraps to the start, and it beeps
        /// only if there is no match at all. Example: in "a cat a cat" with the caret at 2, "cat"
        /// is searched from 3 and found at 8.
        /// </summary>
        private void Search()
        {
            var start = MyTextBox.CaretIndex + 1;
            // At the end of the text, caret+1 would be past Length, which IndexOf rejects, so the
            // start is clamped.
            if (start > MyTextBox.Text.Length)
                start = MyTextBox.Text.Length;

            var index = MyTextBox.Text.ToLowerInvariant().IndexOf(_searchFor.ToLowerInvariant(), start);
            if (index > MyTextBox.CaretIndex)
            {
                MyTextBox.Select(index, _searchFor.Length);
                return;
            }
            index = MyTextBox.Text.ToLowerInvariant().IndexOf(_searchFor.ToLowerInvariant(), 0);
            if (index > -1)
            {
                MyTextBox.Select(index, _searchFor.Length);
                return;
            }
            System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Placed like the search panel; the box is cleared each time.
        /// </summary>
        private void ShowGotoDialog()
        {
            GotoPanel.Margin = new Thickness(ActualWidth/2 - 150, ActualHeight/2 - 75, 0, 0);
            GotoBox.Text = "";
            GotoPanel.Visibility = Visibility.Visible;
            GotoBox.Focus();
        }

        private void GotoBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                GotoButton_Click(null, null);

            if (e.Key == Key.Escape)
            {
                _controlPressed = false;
                GotoPanel.Visibility = Visibility.Hidden;
                MyTextBox.Focus();
            }
        }

        /// <summary>
        /// Takes a 1-based line number, so "3" moves to line index 2. Bad input or an out-of-range
        /// line plays a sound and leaves the panel open.
        /// </summary>
        private void GotoButton_Click(object sender, RoutedEventArgs e)
        {
            int line;
            if (!int.TryParse(GotoBox.Text, out line))
            {
                System.Media.SystemSounds.Exclamation.Play();
                return;
            }

            line--;
            if (line < 0 || line >= MyTextBox.LineCount)
            {
                System.Media.SystemSounds.Exclamation.Play();
                return;
            }

            MyTextBox.CaretIndex = MyTextBox.GetCharacterIndexFromLineIndex(line);
            GotoPanel.Visibility = Visibility.Hidden;
            MyTextBox.Focus();
            UpdateRowCol(true);
        }

        #endregion

        /// <summary>
        /// Only the number is stored, and ApplyValuesFromSettings reads it back as a pixel width.
        /// </summary>
        private void Splitter_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            Properties.Settings.Default.Margin = Column1.Width.Value.ToString();
            Properties.Settings.Default.Save();
            MyTextBox.Focus();
        }

        /// <summary>
        /// Each hover makes a new brush, so the fade always starts from transparent.
        /// </summary>
        private void Splitter_MouseEnter(object sender, MouseEventArgs e)
        {
            var brush = new SolidColorBrush(Colors.Transparent);
            var animation = new ColorAnimation
                                {
                                    Duration = new Duration(TimeSpan.FromSeconds(0.5)),
                                    To = (Color) ColorConverter.ConvertFromString(Properties.Settings.Default.Color)
                                };
            brush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
            Splitter.Background = brush;
        }

        /// <summary>
        /// Fades from the full text colour to transparent over 1.5 s, slower than the fade-in.
        /// </summary>
        private void Splitter_MouseLeave(object sender, MouseEventArgs e)
        {
            var brush = new SolidColorBrush((Color) ColorConverter.ConvertFromString(Properties.Settings.Default.Color));
            var animation = new ColorAnimation
            {
                Duration = new Duration(TimeSpan.FromSeconds(1.5)),
                To = Colors.Transparent
            };
            brush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
            Splitter.Background = brush;
        }

        /// <summary>
        /// A new brush each call restarts the fade from the full text colour. When the animation
        /// ends, the label keeps its final transparent colour.
        /// </summary>
        private static void AnimateControl(Control label, TimeSpan time)
        {
            var color = (Color) ColorConverter.ConvertFromString(Properties.Settings.Default.Color);
            var lblBrush = new SolidColorBrush(color);
            var animation = new ColorAnimation
            {
                Duration = new Duration(time),
                From = color,
                To = Colors.Transparent
            };
            lblBrush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
            label.Foreground = lblBrush;
        }
    }
}
