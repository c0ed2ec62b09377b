/*
 * Holds the license state read from stored registry data: the serial key, its parsed SerialKeyInfo
 * and the owner name. For per-user data it also holds the trial start and the warning flag. The
 * constructor copies these once, and the properties expose them read-only.
 */
using System;
using System.Security.Cryptography;

namespace SyvoRa.Licensing {
  public class LicenseInfo {
    private SerialKeyInfo serialInfo;
    private string licenseKey;
    private string owner = "";
    private DateTime trialStart = DateTime.MinValue;
    private bool dontShowWarning = true;

    /// <summary>
    /// A null argument leaves the defaults: no key, an empty owner, a MinValue trial start and the
    /// warning suppressed.
    /// </summary>
    public LicenseInfo(RegistryData data) {
      if (data == null) {
        return;
      }

      licenseKey = data.SerialKey;
      serialInfo = SerialKeyInfo.GetLicense(data.SerialKey);
      owner = data.Owner;

      if (data is CurrentUserRegistryData) {
        CurrentUserRegistryData cData = (CurrentUserRegistryData)data;

        trialStart = cData.TrialStart;
        dontShowWarning = cData.DontShowWarning;
      }
    }

    public string Owner {
      get {
        return owner;
      }
    }

    public DateTime TrialStart {
      get {
        return trialStart;
      }
    }

    public bool DontShowWarning {
      get {
        return dontShowWarning;
      }
    }

    /// <summary>
    /// Counts whole days since TrialStart; with the MinValue default this is a very large number.
    /// </summary>
    public int TrialDayUsed {
      get {
        return DateTime.Now.Subtract(TrialStart).Days;
      }
    }

    public SerialKeyInfo SerialKeyInfo {
      get {
        return serialInfo;
      }
    }

    public string LicenseKey {
      get {
        return licenseKey;
      }
    }
  }
}
