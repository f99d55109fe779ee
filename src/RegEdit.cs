/*
 * Reads and writes named values under a per-user registry key and seeds defaults for any that are
 * missing. Each accessor opens its subkey with CreateSubKey, which creates the subkey when it is
 * absent, and disposes it before returning. Because the parameter variable is reassigned to the
 * opened subkey, only that subkey is disposed, never the caller's root key. InitalizeRegistry
 * writes a default only where GetBinary or GetValue finds no value, so existing settings are left
 * alone.
 */
using Microsoft.Win32;

namespace Launcher
{
    class RegEdit
    {
        /// <summary>
        /// InitalizeRegistry pairs this path with Registry.CurrentUser.
        /// </summary>
        public static readonly string SettingsKeyPath = @"Software\SonicTeam\PSOBB\";
        /// <summary>
        /// These are value names under SettingsKeyPath. As InitalizeRegistry seeds them, the first
        /// three are binary, FONT_JPN is a string and the rest are DWORDs.
        /// </summary>
        public static readonly string CTRLBUF = "CTRLBUF";
        public static readonly string GRAPHICCTRL = "GRAPHICCTRL";
        public static readonly string SOUNDCTRL = "SOUNDCTRL";
        public static readonly string ACCOUNT_CHECK = "ACCOUNT_CHECK";
        public static readonly string FOCUS_SOUND = "FOCUS_SOUND";
        public static readonly string HighResHUD = "HighResHUD";
        public static readonly string Resolution = "Resolution";
        public static readonly string WINDOW_MODE = "WINDOW_MODE";
        public static readonly string WORD_WRAP = "WORD_WRAP";
        public static readonly string FONT_JPN = "FONT_JPN";

        public RegEdit()
        {
        }

        public void InitalizeRegistry()
        {
            if (KeyExist(Registry.CurrentUser, SettingsKeyPath))
            {
                // CreateSubKey opens or creates the key, and the handle is closed at once because
                // only the key's existence matters here.
                Registry.CurrentUser.CreateSubKey(SettingsKeyPath).Close();
            }

            if (GetBinary(Registry.CurrentUser, SettingsKeyPath, CTRLBUF) == null)
            {
                // A missing binary value is seeded as a zero-filled array: 12 bytes here and for
                // SOUNDCTRL, 36 for GRAPHICCTRL.
                SetBinary(Registry.CurrentUser, SettingsKeyPath, CTRLBUF, new byte[12]);
            }

            if (GetBinary(Registry.CurrentUser, SettingsKeyPath, GRAPHICCTRL) == null)
            {
                SetBinary(Registry.CurrentUser, SettingsKeyPath, GRAPHICCTRL, new byte[36]);
            }

            if (GetBinary(Registry.CurrentUser, SettingsKeyPath, SOUNDCTRL) == null)
            {
                SetBinary(Registry.CurrentUser, SettingsKeyPath, SOUNDCTRL, new byte[12]);
            }

            // GetValue is used here because GetDWord takes a default and so cannot report absence;
            // null means the value does not exist.
            if (GetValue(Registry.CurrentUser, SettingsKeyPath, ACCOUNT_CHECK) == null)
            {
                SetDWord(Registry.CurrentUser, SettingsKeyPath, ACCOUNT_CHECK, 0);
            }

            if (GetValue(Registry.CurrentUser, SettingsKeyPath, FOCUS_SOUND) == null)
            {
                SetDWord(Registry.CurrentUser, SettingsKeyPath, FOCUS_SOUND, 0);
            }

            if (GetValue(Registry.CurrentUser, SettingsKeyPath, HighResHUD) == null)
            {
                SetDWord(Registry.CurrentUser, SettingsKeyPath, HighResHUD, 0);
            }

            if (GetValue(Registry.CurrentUser, SettingsKeyPath, Resolution) == null)
            {
                SetDWord(Registry.CurrentUser, SettingsKeyPath, Resolution, 0);
            }

            if (GetValue(Registry.CurrentUser, SettingsKeyPath, WINDOW_MODE) == null)
            {
                SetDWord(Registry.CurrentUser, SettingsKeyPath, WINDOW_MODE, 0);
            }

            if (GetValue(Registry.CurrentUser, SettingsKeyPath, WORD_WRAP) == null)
            {
                SetDWord(Registry.CurrentUser, SettingsKeyPath, WORD_WRAP, 0);
            }

            if (GetValue(Registry.CurrentUser, SettingsKeyPath, FONT_JPN) == null)
            {
                SetString(Registry.CurrentUser, SettingsKeyPath, FONT_JPN, "Default");
            }
        }

        /// <summary>
        /// OpenSubKey returns null rather than creating the key, so this check leaves the registry
        /// unchanged; any exception, such as denied access, is reported as false.
        /// </summary>
        public bool KeyExist(RegistryKey key, string subkey)
        {
            bool result;
            try
            {
                using (key = key.OpenSubKey(subkey))
                {
                    result = key != null;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// DeleteSubKey throws when the subkey is missing or has child keys, so both cases return
        /// false.
        /// </summary>
        public bool KeyDelete(RegistryKey key, string subkey)
        {
            bool result;
            try
            {
                key.DeleteSubKey(subkey);
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns true even when the value was absent, since the guard skips DeleteValue, which
        /// would throw on a missing name; the subkey itself is created if missing.
        /// </summary>
        public bool ValueDelete(RegistryKey key, string subkey, string name)
        {
            bool result;
            try
            {
                using (key = key.CreateSubKey(subkey))
                {
                    if (key.GetValue(name) != null)
                    {
                        key.DeleteValue(name);
                    }
                }

                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the stored value of any kind, or null when it is absent.
        /// </summary>
        public object GetValue(RegistryKey key, string subkey, string name)
        {
            // Because CreateSubKey is used, reading under a missing subkey creates that subkey as
            // a side effect.
            using (key = key.CreateSubKey(subkey))
            {
                return key.GetValue(name);
            }
        }

        public int GetDWord(RegistryKey key, string subkey, string name, int defaultValue)
        {
            using (key = key.CreateSubKey(subkey))
            {
                if (key.GetValue(name) != null)
                {
                    // The cast throws if the stored value is not a DWORD, for example a string or
                    // a QWORD; GetValue is read twice, once to test and once to convert.
                    return (int)key.GetValue(name);
                }
            }

            // Reached only when the value is absent, after the subkey has been disposed.
            return defaultValue;
        }

        public void SetDWord(RegistryKey key, string subkey, string name, int value)
        {
            using (key = key.CreateSubKey(subkey))
            {
                // Setting an explicit kind replaces any existing value of that name, even one of a
                // different kind.
                key.SetValue(name, value, RegistryValueKind.DWord);
            }
        }

        public byte[] GetBinary(RegistryKey key, string subkey, string name)
        {
            using (key = key.CreateSubKey(subkey))
            {
                if (key.GetValue(name) != null)
                {
                    // A value stored with another kind makes this cast throw rather than return
                    // null.
                    return (byte[])key.GetValue(name);
                }
            }

            return null;
        }

        public void SetBinary(RegistryKey key, string subkey, string name, byte[] value)
        {
            using (key = key.CreateSubKey(subkey))
            {
                key.SetValue(name, value, RegistryValueKind.Binary);
            }
        }

        public string GetString(RegistryKey key, string subkey, string name, string defaultValue)
        {
            using (key = key.CreateSubKey(subkey))
            {
                if (key.GetValue(name) != null)
                {
                    // REG_EXPAND_SZ values also come back as strings here, with environment
                    // variables already expanded by GetValue.
                    return (string)key.GetValue(name);
                }
            }

            return defaultValue;
        }

        public void SetString(RegistryKey key, string subkey, string name, string value)
        {
            using (key = key.CreateSubKey(subkey))
            {
                key.SetValue(name, value, RegistryValueKind.String);
            }
        }
    }
}
