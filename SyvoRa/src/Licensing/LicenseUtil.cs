/*
 * Decides which licence mode the application runs in and keeps the two NMRuntime licence flags in
 * step with it. The registry record is read lazily, and on first read a LicenseInfo is built from
 * it. QueryLicence is the entry point: it forces that load, checks the blacklist and the serial's
 * version, and otherwise shows the trial or no-licence dialog. Every assignment of LicenseMode or
 * LicenseInfo reruns UpdateRuntimeInfo, so the flags follow each change. Storing a new key
 * replaces the registry record, which rebuilds LicenseInfo. The rest of the class opens purchase,
 * website and registration e-mail flows.
 */
using System;
using MineTro.Utils.Logging;
using Microsoft.Win32;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using fenroTix;

namespace SyvoRa.Licensing
{
    public class LicenseUtil
    {
        /// <summary>
        /// Carries the serial and registration name of a completed in-process order;
        /// ShowPurchaseWindow fills Serial from the order's SerialNumber and Name from its
        /// RegistrationName.
        /// </summary>
        public class PurchaseResult
        {
            public string Name;
            public string Serial;
        }

        /// <summary>
        /// Lowest serial VersionNumber that QueryLicence accepts as Licensed; a serial with version
        /// 3 fails this check and falls through to the trial or no-licence path.
        /// </summary>
        public static int LicenceNumber = 4;

        /// <summary>
        /// Reads Distributor.Current on every access, so each call sees whichever distributor is
        /// current at that moment.
        /// </summary>
        public static MineTro.GUI.Distributor Distributor
        {
            get { return MineTro.GUI.Distributor.Current; }
        }

        /// <summary>
        /// Starts as Unknow, for which IsLicensed grants no module, until QueryLicence assigns a
        /// real mode.
        /// </summary>
        private static LicenseMode currentMode = LicenseMode.Unknow;
        public static LicenseMode LicenseMode
        {
            get
            {
                return currentMode;
            }
            // Assigning through the setter rather than the field is what refreshes the runtime
            // licence flags.
            private set
            {
                currentMode = value;
                UpdateRuntimeInfo();
            }
        }

        private static LicenseInfo licenseInfo;
        public static LicenseInfo LicenseInfo
        {
            get
            {
                if (licenseInfo == null)
                {
                    licenseInfo = new LicenseInfo(RegistryData);
                }
                return licenseInfo;
            }
            private set
            {
                licenseInfo = value;
                UpdateRuntimeInfo();
            }
        }

        private static RegistryData registryData;
        /// <summary>
        /// Holds the registry record that LicenseInfo is built from; the getter loads it once, and
        /// the setter persists a replacement and rebuilds LicenseInfo.
        /// </summary>
        private static RegistryData RegistryData
        {
            get
            {
                if(registryData == null)
                {
                    registryData = GetUsedRegistryData();
                    LicenseInfo = new LicenseInfo(registryData);
                }
                return registryData;
            }
            set
            {
                // Assigning the instance already held is a no-op, so it is neither written again
                // nor used to rebuild LicenseInfo.
                if(ReferenceEquals(registryData, value))
                {
                    return;
                }
                if(value == null) throw new ArgumentNullException("value");
                registryData = value;
                registryData.Write();
                LicenseInfo = new LicenseInfo(registryData);
            }
        }

        /// <summary>
        /// Picks the registry record to use, in order: machine-wide data with a valid key, then
        /// per-user data with a valid key. Otherwise it returns the per-user data even though its
        /// key is invalid. Machine-wide data with an invalid key is ignored. When no per-user data
        /// can be read, a blank per-user record is created and written, so the result is never
        /// null.
        /// </summary>
        private static RegistryData GetUsedRegistryData()
        {
            //
            // Check local machine
            //
            LocalMachineRegistryData local = LocalMachineRegistryData.Read();
            if(local != null)
            {
                SerialKeyInfo license = SerialKeyInfo.GetLicense(local.SerialKey);

                // Valid license
                if(license != null)
                {
                    return local;
                }
            }

            //
            // Check current user
            //
            CurrentUserRegistryData usr = CurrentUserRegistryData.Read();
            if(usr != null)
            {
                SerialKeyInfo license = SerialKeyInfo.GetLicense(usr.SerialKey);

                // Valid license
                if(license != null)
                {
                    return usr;
                }
            }

            //
            // Init default value
            //
            if(usr == null)
            {
                usr = new CurrentUserRegistryData();
                usr.Write();
            }
            return usr;
        }

        private static void UpdateRuntimeInfo()
        {
            // Both flags are recomputed from LicenseMode and LicenseInfo, so this must run after
            // either of them changes.
            MineTro.GUI.NMRuntime.AppLicensed = IsLicensed((int)ModuleType.Application);
            MineTro.GUI.NMRuntime.ScreenwriterLicensed = IsLicensed((int)ModuleType.ScreenwriterDocs);
        }

        /// <summary>
        /// Only Licensed mode checks the serial: the module must be present and, if time-limited,
        /// its limit must not be past. For example, a limit of yesterday returns false. MonthTrial
        /// grants every module, and Unknow or any other unlisted mode falls through to false.
        /// </summary>
        private static bool IsLicensed(int module)
        {
            switch(LicenseMode)
            {
                case LicenseMode.Licensed:
                    if(LicenseInfo.SerialKeyInfo == null)
                    {
                        return false;
                    }
                    if(!LicenseInfo.SerialKeyInfo.HasModule[module])
                    {
                        return false;
                    }
                    if(LicenseInfo.SerialKeyInfo.IsModuleTimeLimited[module] && LicenseInfo.SerialKeyInfo.ModuleTimeLimit[module] < DateTime.Now)
                    {
                        return false;
                    }
                    return true;
                case LicenseMode.MonthTrial:
                    return true;
                case LicenseMode.Unlicensed:
                case LicenseMode.Demo:
                    return false;
            }
            return false;
        }

        public static void SetDontShowWarning(bool dontShowWarning)
        {
            // Only per-user data stores this preference; when machine-wide data is in use, the
            // call does nothing.
            CurrentUserRegistryData currentUser = RegistryData as CurrentUserRegistryData;
            if(currentUser == null)
            {
                return;
            }
            currentUser.DontShowWarning = dontShowWarning;
            currentUser.Write();
        }

        /// <summary>
        /// Returns false and leaves stored data untouched when the key does not parse. Otherwise
        /// the key and owner are written to a new record and it becomes the active RegistryData,
        /// which rebuilds LicenseInfo and the runtime flags.
        /// </summary>
        public static bool SetLicenseKey(string key, string owner)
        {
            SerialKeyInfo license = SerialKeyInfo.GetLicense(key);
            if(license == null)
            {
                return false;
            }

            RegistryData data;
            // A single-user key is stored per user and a multi-user key machine-wide; for example,
            // NumberOfUsers 5 goes to the local machine.
            if(license.NumberOfUsers <= 1)
            {
                data = new CurrentUserRegistryData();
            }
            else
            {
                data = new LocalMachineRegistryData();
            }
            data.SerialKey = key;
            data.Owner = owner;
            data.Write();
            RegistryData = data;
            return true;
        }

        /// <summary>
        /// A licence matches if its licence key is listed, or if its parsed serial matches the
        /// serial checks below; a null licence is never blacklisted.
        /// </summary>
        public static bool IsLicenseBlacklisted(LicenseInfo license)
        {
            if(license != null)
            {
                if(LicenseBlacklist.Shared.LicenceKeys.Contains(license.LicenseKey))
                {
                    return true;
                }
                if(license.SerialKeyInfo != null && IsLicenseBlacklisted(license.SerialKeyInfo))
                {
                    return true;
                }
            }
            return false;
        }


        public static bool IsLicenseBlacklisted(SerialKeyInfo serial)
        {
            if(serial != null)
            {
                string serialText = serial.SerialText;
                // An exact serial match is checked first, then each range.
                if(LicenseBlacklist.Shared.SerialKeys.Contains(serialText))
                {
                    return true;
                }
                foreach(SerialKeyRange range in LicenseBlacklist.Shared.SerialKeyRanges)
                {
                    // If serialText between (excluding) begin and end, then it is in the blacklist
                    // Serial order: 00000-gzzzz-88888-zzzzz-ffsss
                    if(String.Compare(range.Begin, serialText, StringComparison.OrdinalIgnoreCase) < 0 &&
                        String.Compare(serialText, range.End, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static LicenseMode QueryLicence()
        {
            // Make sure it is initialized
            // ReSharper disable UnusedVariable
            RegistryData data = RegistryData;
            // ReSharper restore UnusedVariable

            LicenseInfo info = LicenseInfo;
            SerialKeyInfo serial = info.SerialKeyInfo;
            // The blacklist is checked before the version, so a blacklisted key gets Demo even
            // when its serial would otherwise qualify.
            if(IsLicenseBlacklisted(info))
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(MsgStr.BlacklistedSerialWarning, MsgStr.InvalidLicenceKey);
                LicenseMode = LicenseMode.Demo;
                return LicenseMode;
            }
            // If we have a licensed serial then everything is fine
            // and we can save the serial back to the registry.
            if(serial != null && serial.VersionNumber >= LicenceNumber)
            {
                LicenseMode = LicenseMode.Licensed;
                return currentMode;
            }

            // Unlicensed computer.
            if(info.TrialDayUsed <= 30)
            {
                using (TrialLicenceAlert dlg = new TrialLicenceAlert())
                switch(dlg.Confirm())
                {
                    case TrialLicenceAlert.UserChoice.Trial:
                        LicenseMode = LicenseMode.MonthTrial;
                        return currentMode;
                    case TrialLicenceAlert.UserChoice.Licensed:
                        // LicenseInfo is read again rather than reusing info, so a key stored
                        // while the dialog was open is seen, since SetLicenseKey replaces
                        // LicenseInfo. The same version and blacklist tests as at start-up apply.
                        LicenseInfo entered = LicenseInfo;
                        if(entered.SerialKeyInfo != null && entered.SerialKeyInfo.VersionNumber >= LicenceNumber && !IsLicenseBlacklisted(entered))
                        {
                            LicenseMode = LicenseMode.Licensed;
                            return currentMode;
                        }
                        break;
                }
                // Any outcome other than an accepted key, including a rejected one, ends in
                // MonthTrial.
                LicenseMode = LicenseMode.MonthTrial;
                return currentMode;
            }
            else
            {
                // Well the trial 30days is used
                using(NoLicenceAlert dlg = new NoLicenceAlert())
                switch(dlg.AskUser())
                {
                    // Quit leaves the switch and ends in Unlicensed, while the Demo and Licensed
                    // choices both return Demo.
                    case NoLicenceAlert.UserChoice.Quit:
                        break;
                    case NoLicenceAlert.UserChoice.Demo:
                        LicenseMode = LicenseMode.Demo;
                        return currentMode;
                    case NoLicenceAlert.UserChoice.Licensed:
                        LicenseMode = LicenseMode.Demo;
                        return currentMode;
                }
                LicenseMode = LicenseMode.Unlicensed;
                return currentMode;
            }
        }

        /// <summary>
        /// A distributor PurchaseUrl takes precedence over the in-process store. Null is returned
        /// when the purchase goes through a browser, is cancelled or fails. Only an fenroTix
        /// order that carries a serial yields a result.
        /// </summary>
        public static PurchaseResult ShowPurchaseWindow()
        {
            try
            {
                if(!String.IsNullOrEmpty(Distributor.PurchaseUrl))
                {
                    MineTro.Utils.Shell.OpenWebBrowser(Distributor.PurchaseUrl);
                    return null;
                }

                // Sanity checks
                if(!WebEngine.IsCompatible)
                {
                    // When the embedded purchase engine cannot run, a store page is opened in the
                    // browser instead, and no result is returned.
                    MineTro.Utils.Shell.OpenWebBrowser("http://store.fenroTix.net/s.aspx?s=YOUR_STORE_ID");
                    return null;
                }

                WebResultData result = WebEngine.Purchase(Distributor.StoreId, null, null, null, null, Distributor.AffiliateId, null, null, null);
                // Only the first order item is inspected; a null result or an item without a
                // serial counts as cancelled.
                WebOrderInfo order = (result != null) ? result.GetOrderItem(0) : null;
                if((order == null) || (order.SerialNumber == null))
                {
                    // Order was cancelled
                    return null;
                }

                PurchaseResult p = new PurchaseResult();
                p.Serial = order.SerialNumber;
                p.Name = order.RegistrationName;
                return p;
            }
            catch(FenroTixException exc)
            {
                HandleFenroTixException(exc);
            }
            catch(System.ComponentModel.Win32Exception exc)
            {
                HandleFenroTixException(exc);
            }
            return null;
        }

        private static void HandleFenroTixException(Exception exc)
        {
            // Offers to open the distributor's website and opens it only on Yes. The exception is
            // logged whichever button is chosen.
            if(MessageBoxEx.Show(String.Format(MsgStr.fenroTixErrorVisitDistributorX, MineTro.GUI.Distributor.Current.WebsiteText), MsgStr.problem,
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Yes)
            {
                MineTro.Utils.Shell.OpenWebBrowser(MineTro.GUI.Distributor.Current.WebsiteUrl);
            }
            Logger.Shared.Log(LogSeverity.Error, exc);
        }

        public static void ShowVisitMineTro()
        {
            // MineTro website
            MineTro.Utils.Shell.OpenWebBrowser(Distributor.WebsiteUrl);
        }

        /// <summary>
        /// Does nothing unless the user confirms. Otherwise it composes a registration e-mail with
        /// version, owner, key, serial details and operating system, and hands it to the mail
        /// client.
        /// </summary>
        public static void ShowRegisterEmail()
        {
            if(MessageBoxEx.Show(MsgStr.DoYouWantUpdateNotif, MsgStr.RegisterForUpdate, System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            LicenseInfo info = LicenseInfo;
            string serialType = "";
            if(info.SerialKeyInfo != null)
            {
                // This code has to be able to handle broken serial-keys
                // (i.e. can't use GetModuleInfoString to get this info)
                string moduleName, moduleTime;
                DisplayLicense.GetStringModuleInfo(info.SerialKeyInfo, (int)ModuleType.ScreenwriterDocs, out moduleName, out moduleTime);
                // Trim removes the stray separator space when either module string is empty.
                serialType = String.Format("{0} {1}", moduleName, moduleTime).Trim();
            }
            string subject = String.Format("MineTro registration for {0}", RegistryData.Owner);
            string content = String.Format("Product: MineTro Editor for Windows\r\nVersion: {0}\r\nOwner: {1}\r\nRegistration Key: {2}\r\nSerial Number: {3}\r\nLicence Type: {4}\r\nScreenwriter: {5}\r\nRunning On: {6}",
                System.Windows.Forms.Application.ProductVersion, info.Owner,
                info.LicenseKey,
                (info.SerialKeyInfo == null) ? ("(null)") : (info.SerialKeyInfo.SerialText),
                (info.SerialKeyInfo == null) ? ("(null)") : (info.SerialKeyInfo.LicenceType),
                serialType,
                ZendeRel.Utils.OSName.GetOS() + "(" + Environment.OSVersion + ")");

            MineTro.Utils.EMail.CreateNewEMailMessage("registrations@vendor.example", subject, content);
        }
    }
}
