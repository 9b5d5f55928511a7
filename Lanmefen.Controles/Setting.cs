/*
 * Static helpers over the application's registry key under Application.CommonAppDataRegistry. A
 * section is a subkey, and a key is a named value inside it. Each method catches all exceptions:
 * save and delete fail silently, single reads fall back to a default, and listing returns an empty
 * array.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Lanmefen.Controles

{
    [Author("Empresa Ejemplo", Url = "https://www.empresa-ejemplo.example", Version = 1.0)]
    [Author("desarrollo@empresa-ejemplo.example", Version = 1.00001)]
    public sealed class Setting
    {

        /// <summary>
        /// The constructor is private because every member is static.
        /// </summary>
        private Setting()
        {
        }

        public static void SaveSetting(string section, string key, object setting)
        {
            try
            {
                // CreateSubKey opens the section or creates it, so saving into a new section needs
                // no earlier step.
                RegistryKey RegistroSubClave = Application.CommonAppDataRegistry.CreateSubKey(section);
                RegistroSubClave.SetValue(key, setting);
                RegistroSubClave.Close();
            }
            catch
            {
            }
        }

        public static object GetSetting(string section, string key)
        {
            // Passes null as the default, so a missing section or value returns null.
            return Setting.GetSetting(section, key, null);
        }

        /// <summary>
        /// Any failure, including a missing section or key, returns defaultValue.
        /// </summary>
        public static object GetSetting(string section, string key, object defaultValue)
        {
            object resp = defaultValue;
            try
            {
                RegistryKey RegistroSubClave = Application.CommonAppDataRegistry.OpenSubKey(section);
                if (RegistroSubClave != null)
                {
                    resp = RegistroSubClave.GetValue(key, defaultValue);
                }
                RegistroSubClave.Close();
            }
            catch
            {
            }
            return resp;
        }

        public static object[,] GetAllSetting(string section)
        {
            try
            {
                int i;
                RegistryKey RegistroSubClave = Application.CommonAppDataRegistry.OpenSubKey(section);
                // Each row holds a value name and its value as a string: a section with A=1 and
                // B=x gives {{"A","1"},{"B","x"}}. A missing section makes OpenSubKey return null,
                // the next access throws, and the catch returns an empty 0x2 array.
                object[,] data = new object[RegistroSubClave.ValueCount, 2];
                string[] nameSetting = RegistroSubClave.GetValueNames();
                for (i = 0; i < RegistroSubClave.ValueCount; i++)
                {
                    data[i, 0] = nameSetting[i];
                    data[i, 1] = RegistroSubClave.GetValue(nameSetting[i]).ToString();
                }
                RegistroSubClave.Close();
                return data;
            }
            catch
            {
                return new object[0, 2];
            }
        }

        public static void DeleteSetting(string section)
        {
            try
            {
                // Removes the section together with all its subkeys and values.
                Application.CommonAppDataRegistry.DeleteSubKeyTree(section);
            }
            catch
            {
            }
        }

        public static void DeleteSetting(string section, string key)
        {
            try
            {
                RegistryKey RegistroSubClave = Application.CommonAppDataRegistry.CreateSubKey(section);
                // A value that does not exist makes DeleteValue throw, and the catch absorbs it.
                RegistroSubClave.DeleteValue(key);
                RegistroSubClave.Close();
            }
            catch
            {
            }
        }

    }
}
