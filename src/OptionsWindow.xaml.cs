using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Launcher
{
    /// <summary>
    /// Interaction logic for OptionsWindow.xaml. Shows the game's settings that a person can set
    /// and writes them back through RegEdit on Save. Cancel closes it without writing.
    /// </summary>
    public partial class OptionsWindow : Window
    {
        private RegEdit RegEdit = new RegEdit();

        public OptionsWindow()
        {
            InitializeComponent();

            WindowMode.IsChecked = GetFlag(RegEdit.WINDOW_MODE);
            HighResHud.IsChecked = GetFlag(RegEdit.HighResHUD);
            FocusSound.IsChecked = GetFlag(RegEdit.FOCUS_SOUND);
            WordWrap.IsChecked = GetFlag(RegEdit.WORD_WRAP);
            AccountCheck.IsChecked = GetFlag(RegEdit.ACCOUNT_CHECK);
            ResolutionBox.Text = RegEdit.GetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.Resolution, 0).ToString();
            FontJpn.Text = RegEdit.GetString(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.FONT_JPN, "Default");
        }

        private bool GetFlag(string name)
        {
            return RegEdit.GetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, name, 0) != 0;
        }

        private void SetFlag(string name, CheckBox box)
        {
            RegEdit.SetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, name, box.IsChecked == true ? 1 : 0);
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            int resolution;
            // Nothing is written unless the resolution is a whole number, so the window stays open
            // for the person to correct it.
            if (!int.TryParse(ResolutionBox.Text, out resolution))
            {
                MessageBox.Show("Resolution must be a whole number.", "Options", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            SetFlag(RegEdit.WINDOW_MODE, WindowMode);
            SetFlag(RegEdit.HighResHUD, HighResHud);
            SetFlag(RegEdit.FOCUS_SOUND, FocusSound);
            SetFlag(RegEdit.WORD_WRAP, WordWrap);
            SetFlag(RegEdit.ACCOUNT_CHECK, AccountCheck);
            RegEdit.SetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.Resolution, resolution);
            RegEdit.SetString(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.FONT_JPN, FontJpn.Text);

            Close();
        }
    }
}
