/*
 * Exercises RegEdit against the real HKEY_CURRENT_USER settings key: each test deletes the key
 * first so it starts from nothing, and deletes it again at the end so no values remain.
 */
using Microsoft.Win32;
using Xunit;

namespace Launcher.Tests
{
    public class RegEditTests
    {
        private readonly RegEdit RegEdit = new RegEdit();

        [Fact]
        public void InitalizeRegistryFillsOnlyMissingValues()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegEdit.SettingsKeyPath, false);
            // Storing 1 first lets the check below show that InitalizeRegistry keeps an existing
            // value instead of resetting it to 0.
            RegEdit.SetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.WINDOW_MODE, 1);

            RegEdit.InitalizeRegistry();

            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegEdit.SettingsKeyPath);
            // Missing binary values are expected as zero-filled arrays of these lengths, missing
            // DWORDs as 0 and the font as "Default".
            Assert.Equal(new byte[12], key.GetValue(RegEdit.CTRLBUF));
            Assert.Equal(new byte[36], key.GetValue(RegEdit.GRAPHICCTRL));
            Assert.Equal(new byte[12], key.GetValue(RegEdit.SOUNDCTRL));
            foreach (string name in new[] { RegEdit.ACCOUNT_CHECK, RegEdit.FOCUS_SOUND, RegEdit.HighResHUD, RegEdit.Resolution, RegEdit.WORD_WRAP })
            {
                Assert.Equal(0, key.GetValue(name));
            }
            Assert.Equal(1, key.GetValue(RegEdit.WINDOW_MODE));
            Assert.Equal("Default", key.GetValue(RegEdit.FONT_JPN));

            Registry.CurrentUser.DeleteSubKeyTree(RegEdit.SettingsKeyPath, false);
        }

        [Fact]
        public void GettersGiveDefaultUntilAValueIsStored()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegEdit.SettingsKeyPath, false);

            // With the key deleted, each getter returns the default it is passed, here 7 and
            // "Default".
            Assert.Equal(7, RegEdit.GetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.Resolution, 7));
            Assert.Equal("Default", RegEdit.GetString(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.FONT_JPN, "Default"));

            RegEdit.SetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.Resolution, 3);
            RegEdit.SetString(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.FONT_JPN, "MS Gothic");

            // Once a value is written, the stored 3 is returned instead of the default 7.
            Assert.Equal(3, RegEdit.GetDWord(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.Resolution, 7));
            Assert.Equal("MS Gothic", RegEdit.GetString(Registry.CurrentUser, RegEdit.SettingsKeyPath, RegEdit.FONT_JPN, "Default"));

            Registry.CurrentUser.DeleteSubKeyTree(RegEdit.SettingsKeyPath, false);
        }
    }
}
