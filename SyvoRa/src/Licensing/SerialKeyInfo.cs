/*
 * Reads a license key through a LicenseManager and keeps a snapshot of what it grants: serial
 * text, user count, license version and, for each of three modules, whether it is licensed and
 * whether and when it expires. GetLicense is the only way to get an instance. It checks the key,
 * then Init copies every value while the manager is still alive, because the manager is disposed
 * when GetLicense returns. The three constants index the per-module arrays, and the named
 * per-module properties read fixed slots of them.
 */
namespace SyvoRa.Licensing
{
    using GNUstep.Foundation;
    using MineTro.Datas;
    using MineTro.Utils.Toolkit;
    using System;

    public class SerialKeyInfo
    {
        /// <summary>
        /// Indexes into hasModule, isModuleTimeLimited and timeLimit, and also the bit positions
        /// Init reads from the licensed-modules mask.
        /// </summary>
        public const int APP_BASE = 0;
        public const int SAVE_PRINT = 1;
        public const int SCREEN_WRITING = 2;
        private string serialText;
        private int numUser;
        private int versionNumber;
        /// <summary>
        /// Each per-module array has three slots, one per constant above; timeLimit keeps
        /// default(DateTime) for a module with no expiry.
        /// </summary>
        private bool[] hasModule = new bool[3];
        private bool[] isModuleTimeLimited = new bool[3];
        private DateTime[] timeLimit = new DateTime[3];

        private SerialKeyInfo()
        {
        }

        /// <summary>
        /// Returns null both for a null or empty key and for a key the manager rejects, so callers
        /// must check for null.
        /// </summary>
        public static SerialKeyInfo GetLicense(string licenseKey)
        {
            if (string.IsNullOrEmpty(licenseKey))
            {
                return null;
            }
            using (LicenseManager manager = new LicenseManager())
            {
                ((NSObject) manager).Init();
                if (!manager.CheckSerialNumber(new NSString(licenseKey)))
                {
                    return null;
                }
                // Init runs inside the using block because it reads from the manager, which is
                // disposed on leaving it.
                SerialKeyInfo info = new SerialKeyInfo();
                info.Init(manager);
                return info;
            }
        }

        private void Init(LicenseManager lm)
        {
            this.serialText = lm.SerialNumber().ToString();
            this.numUser = lm.NumberOfUsers();
            this.versionNumber = lm.LicenseVersionNumber();
            // Slot 2 is never filled, so a module whose expiry selector is 2 gets null and counts
            // as not time-limited. Selectors 0 and 1 pick ExpiryDate1 and ExpiryDate2, and any
            // other value would throw IndexOutOfRangeException.
            NSDate[] dateArray = new NSDate[3];
            dateArray[0] = lm.ExpiryDate1();
            dateArray[1] = lm.ExpiryDate2();
            NSDate[] dateArray2 = new NSDate[3];
            dateArray2[0] = dateArray[lm.Module1Expiry()];
            dateArray2[1] = dateArray[lm.Module2Expiry()];
            dateArray2[2] = dateArray[lm.Module3Expiry()];
            NSDate[] dateArray3 = dateArray2;
            int num = lm.LicensedModules();
            for (int i = 0; i < 3; i++)
            {
                // Bit i of the mask licenses module i; for example, a mask of 5 (binary 101)
                // grants APP_BASE and SCREEN_WRITING but not SAVE_PRINT.
                this.hasModule[i] = (num & (((int) 1) << i)) != 0;
                this.isModuleTimeLimited[i] = ((object) dateArray3[i]) != null;
                if (this.isModuleTimeLimited[i])
                {
                    this.timeLimit[i] = ((DateTime) dateArray3[i]).AddYears(2000);
                }
            }
        }

        public int VersionNumber
        {
            get
            {
                return this.versionNumber;
            }
        }

        public string SerialText
        {
            get
            {
                return this.serialText;
            }
        }

        public int NumberOfUsers
        {
            get
            {
                return this.numUser;
            }
        }

        public string LicenceType
        {
            get
            {
                // A count of 0 or 1 reads as single-user and 101 (0x65) as unlimited. Any other
                // count, such as 5, is formatted into the network-license text.
                switch (this.NumberOfUsers)
                {
                    case 0:
                    case 1:
                        return MsgStr.SingleUserLicense;

                    case 0x65:
                        return MsgStr.UnlimitedNetworkLicense;
                }
                return string.Format(MsgStr.NetworkLicenseForXXPeople, this.NumberOfUsers);
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy, so a caller writing to it changes this
        /// object; the same holds for the two array properties below.
        /// </summary>
        public bool[] HasModule
        {
            get
            {
                return this.hasModule;
            }
        }

        public bool[] IsModuleTimeLimited
        {
            get
            {
                return this.isModuleTimeLimited;
            }
        }

        public DateTime[] ModuleTimeLimit
        {
            get
            {
                return this.timeLimit;
            }
        }

        public bool HasAppBase
        {
            get
            {
                return this.hasModule[0];
            }
        }

        public bool IsAppBaseTimeLimited
        {
            get
            {
                return this.isModuleTimeLimited[0];
            }
        }

        /// <summary>
        /// Holds default(DateTime) unless IsAppBaseTimeLimited is true; the other two module limits
        /// behave the same way.
        /// </summary>
        public DateTime AppBaseTimeLimit
        {
            get
            {
                return this.timeLimit[0];
            }
        }

        public bool HasSaveAndPrint
        {
            get
            {
                return this.hasModule[1];
            }
        }

        public bool IsSaveAndPrintTimeLimited
        {
            get
            {
                return this.isModuleTimeLimited[1];
            }
        }

        public DateTime SaveAndPrintTimeLimit
        {
            get
            {
                return this.timeLimit[1];
            }
        }

        public bool HasScreenwriting
        {
            get
            {
                return this.hasModule[2];
            }
        }

        public bool IsScreenwritingTimeLimited
        {
            get
            {
                return this.isModuleTimeLimited[2];
            }
        }

        public DateTime ScreenwritingTimeLimit
        {
            get
            {
                return this.timeLimit[2];
            }
        }
    }
}
