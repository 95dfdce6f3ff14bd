using System.Windows;


namespace Writespace.Dialogs
{
    /// <summary>
    /// Interaction logic for OptionsWindow.xaml
    /// </summary>
    public partial class OptionsWindow
    {
        public OptionsWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MarginTopBox.Text = Properties.Settings.Default.MarginTop.ToString();
            FontSizeBox.Text = Properties.Settings.Default.FontSize.ToString();
            FontFamilyBox.Text = Properties.Settings.Default.FontFamily;
            MarginBox.Text = Properties.Settings.Default.Margin;
            BackgroundColorBox.Text = Properties.Settings.Default.BackgroundColor;
            ColorBox.Text = Properties.Settings.Default.Color;
            TextAlignBox.Text = Properties.Settings.Default.TextAlign;
            LanguageBox.Text = Properties.Settings.Default.Language;
        }

        /// <summary>
        /// Stores nothing and stays open while the top margin or the font size does not parse; the
        /// other values are stored as typed, and the editor shows an error box for one it can't apply.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            double marginTop;
            int fontSize;
            if (!double.TryParse(MarginTopBox.Text, out marginTop) || !int.TryParse(FontSizeBox.Text, out fontSize))
            {
                System.Media.SystemSounds.Exclamation.Play();
                return;
            }

            Properties.Settings.Default.MarginTop = marginTop;
            Properties.Settings.Default.FontSize = fontSize;
            Properties.Settings.Default.FontFamily = FontFamilyBox.Text;
            Properties.Settings.Default.Margin = MarginBox.Text;
            Properties.Settings.Default.BackgroundColor = BackgroundColorBox.Text;
            Properties.Settings.Default.Color = ColorBox.Text;
            Properties.Settings.Default.TextAlign = TextAlignBox.Text;
            Properties.Settings.Default.Language = LanguageBox.Text;
            Properties.Settings.Default.Save();
            Close();
        }
    }
}
