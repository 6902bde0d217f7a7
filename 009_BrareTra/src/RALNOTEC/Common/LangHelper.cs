/*
 * Chooses the program's language: it reads a preferred language code from the registry under the
 * BrareTra install subkey, lets a /LANG= command-line argument override it, and maps the code to
 * an ILanguage implementation, with English as the fallback. It may then set the thread culture
 * from that language's Code, and it reports whether that Code differs from "EN".
 */
namespace BrareTra.RALNOTEC.Common
{
  using System.Windows;
  using Microsoft.Win32;
  using System;
  using System.Globalization;
  using System.Linq;
  using System.Resources;
  using System.Runtime.InteropServices.ComTypes;
  using System.Threading;

  internal abstract class LangHelper
  {
    #region Static Methods

    public static bool SetLanguage()
    {
      var softwareKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\BrareTra");
      if (softwareKey == null)
        return false;
      object strLanugage = null;
      try
      {
        string actualKey = "";
        // actualKey ends up as the last subkey whose Install value is "SoftwarePath".
        softwareKey.GetSubKeyNames().ToList().ForEach(k =>
        {
          var brareTra = softwareKey.OpenSubKey(k);
          if ("SoftwarePath".Equals(brareTra.GetValue("Install"))) actualKey = k;
        });
        if (actualKey != "")
        {
          // If the PSM subkey or its value is absent, the resulting exception is swallowed below
          // and strLanugage stays null, so the English default is used.
          var key = softwareKey.OpenSubKey($"{actualKey}\\PSM");
          strLanugage = key.GetValue("PreferedLanguage");
        }

      }
      catch (Exception e)
      {

      }

      // Override language if command line argument is set
      var testLocaleEquals = Environment.GetCommandLineArgs().Where(a => a.Contains("/LANG=")).ToList();
      if (testLocaleEquals.Any())
      {
        try
        {
          // For "/LANG=de" the split yields "/LANG", "de", and the element after the first "/LANG"
          // becomes the code. For "/LANG=" the empty part is dropped, indexing fails, and the
          // registry value is kept.
          var localeParts = testLocaleEquals.SelectMany(a => a.Split("=".ToArray(), StringSplitOptions.RemoveEmptyEntries)).ToList();
          var idxOfTestLocale = localeParts.IndexOf("/LANG");
          strLanugage = localeParts[idxOfTestLocale + 1];
        }
        catch { }
      }

      ILanguage lang = new English();
      if (strLanugage != null)
      {
        // Matching is case-sensitive, so "DE" falls to English. Both "es" and "mx" select Espanol.
        switch ((string)strLanugage)
        {
          case "da":
            lang = new Dansk();
            break;
          case "de":
            lang = new Deutsch();
            break;
          case "es":
          case "mx":
            lang = new Espanol();
            break;
          case "fr":
            lang = new Francais();
            break;
          case "pl":
            lang = new Polish();
            break;
          case "nl":
            lang = new Dutch();
            break;
          case "it":
            lang = new Italiano();
            break;
          default:
            lang = new English();
            break;
        }
      }

      // The culture is replaced only when it differs from the UI culture.
      if (Thread.CurrentThread.CurrentCulture != Thread.CurrentThread.CurrentUICulture)
      {
        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(lang.Code);
      }
      return lang.Code != "EN" ? true : false;
    }
    #endregion Static Methods
  }
}
