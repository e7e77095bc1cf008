namespace Matrox.PowerDesk {
  using System;
  using System.IO;
  public class LocalizationPaths {
    /// <summary>
    /// Returns three relative paths in search order: full culture name folder, two-letter language
    /// folder, then the bare file name. The caller takes the first that exists, so the order sets
    /// the fallback priority.
    /// </summary>
    public static String[] GetSubPathCandidates(String nonLocalizedFileName) {
      String[] retstrings = new String[3];

      System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;

      String lang = culture.Name;

      // Simplified Chinese is "zh-CHS" and Traditional Chinese is "zh-CHT" under Windows 2000
      // but Simplified Chinese is "zh_CN" and Traditional Chinese is "zh_TW" under Windows 98 and ME.
      // We need to use "zh-CHS" and "zh-CHT" (cf LUCI-3437)
      if (culture.TwoLetterISOLanguageName == "zh") {
        // zh-CN, zh-SG and zh-CHS map to Simplified; every other Chinese culture, including zh-TW
        // and zh-HK, falls back to zh-CHT.
        if (culture.Name == "zh-CN" || culture.Name == "zh-SG" || culture.Name == "zh-CHS") {
          lang = "zh-CHS";
        }
        else {
          lang = "zh-CHT";
        }
      }

      // look for a subDir like "de-DE"
      retstrings[0] = lang + "\\" + nonLocalizedFileName;

      // look for a subDir like "de"
      retstrings[1] = culture.TwoLetterISOLanguageName + "\\" +
                      nonLocalizedFileName;

      // look in the base directory
      retstrings[2] = nonLocalizedFileName;

      return retstrings;
    }

    /// <summary>
    /// Returns null when basePath is null or when none of the three candidates exists on disk.
    /// </summary>
    public static String FindBestMatchedLocalizedFile(String basePath,
                                                        String nonLocalizedFileName) {
      String bestMatchExistingFilePath = null;
      String[] filePathCandidates = GetSubPathCandidates(nonLocalizedFileName);

      if (basePath != null && filePathCandidates != null) {
        String newBasePath = basePath;

        // Without the separator, "C:\App" and "de\file" would join into "C:\Appde\file".
        if (!newBasePath.EndsWith("\\")) {
          newBasePath += "\\";
        }

        foreach (String filePathCandidate in filePathCandidates) {
          FileInfo fi = new FileInfo(newBasePath + filePathCandidate);
          if (fi.Exists) {
            bestMatchExistingFilePath = newBasePath + filePathCandidate;
            break;
          }
        }
      }

      return bestMatchExistingFilePath;
    }
  }
}
