/*
 * Reads a forced UI culture name from the product's registry key, first for the current user and
 * then for the machine, and makes it the default UI culture for threads; returns true only when
 * that culture is applied.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace BrareTra.RALNOTEC.Common
{
    internal static class LangHelper
    {
        /// <summary>
        /// Apply a forced UI language from the registry, if one is configured
        /// </summary>
        /// <returns></returns>
        public static bool SetLanguage()
        {
            bool force_language_set = false;
            string forced_lang = null;

            //Check the user registry
            RegistryKey reg = Registry.CurrentUser.OpenSubKey("Software\\BrareTra Infinite");
            if (reg != null)
            {
                // A value that is not a string reads as null and so counts as unset.
                forced_lang = reg.GetValue("ForceLanguage") as String;
                reg.Close();
            }

            //Check the LM registry
            if (String.IsNullOrEmpty(forced_lang))
            {
                // The 64-bit view keeps a 32-bit process from being redirected to another key.
                reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                reg = reg.OpenSubKey("Software\\BrareTra Infinite");
                if (reg != null)
                {
                    forced_lang = reg.GetValue("ForceLanguage") as String;
                    reg.Close();
                }
            }

            //Set the Default culture
            if (!String.IsNullOrEmpty(forced_lang))
            {
                // An unknown culture name throws; that is swallowed and false is returned.
                try
                {
                    CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(forced_lang);
                    force_language_set = true;
                }
                catch { }
            }

            return force_language_set;
        }
    }
}
