/*
 * Keeps licence details in the Windows registry under Software\CompanyName\ProductName\<subkey>,
 * with one set per user and one per machine. The base class holds the serial key and owner and
 * builds the key path; each subclass reads its values into a new instance or writes them back. The
 * per-user variant also stores the trial start and a warning flag. Each subclass has a static
 * Shared slot whose setter writes any non-null instance to the registry as soon as it is assigned.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SyvoRa.Licensing
{
    public class RegistryData
    {
        public string SerialKey = "";
        public string Owner = "";
        /// <summary>
        /// With write false the key is opened read-only and null is returned if it does not exist;
        /// with write true a missing key is created, so writers always get a key back.
        /// </summary>
        public static RegistryKey OpenLicenceKey(RegistryKey hive, string appSubbKey, bool write)
        {
            string key = String.Format(@"Software\{0}\{1}\{2}",
                Application.CompanyName, Application.ProductName, appSubbKey);
            RegistryKey rkey = hive.OpenSubKey(key, write);
            if (rkey == null && write)
            {
                rkey = hive.CreateSubKey(key);
            }
            return rkey;
        }
        public virtual void Write()
        {
            
        }
    }

    public class CurrentUserRegistryData : RegistryData
    {
        public bool DontShowWarning = false;
        public static CurrentUserRegistryData Read()
        {
            using (RegistryKey a = RegistryData.OpenLicenceKey(Registry.CurrentUser, "Licence", false))
            {
                // No stored key means no record at all, so callers get null rather than an
                // instance with default values.
                if (a == null) return null;
                CurrentUserRegistryData rData = new CurrentUserRegistryData();
                // GetValue(null) reads the key's default value; "as string" yields null when the
                // value is missing or not a string, so SerialKey and Owner may be null after Read.
                rData.SerialKey = a.GetValue(null) as string;
                rData.Owner = a.GetValue("Owner") as string;
                object e = a.GetValue("TrialStart");
                // The start is stored as ticks; if it is absent, TrialStart keeps its initializer,
                // which is the time this instance was created.
                if (e != null)
                    rData.TrialStart = new DateTime(Convert.ToInt64(e));
                e = a.GetValue("earlyWarning");
                if (e != null)
                    rData.DontShowWarning = Convert.ToInt32(e) == 1;
                return rData;
            }
        }
        public override void Write()
        {
            // Nulls become empty strings because RegistryKey.SetValue rejects a null value.
            if (SerialKey == null)
                SerialKey = "";
            if (Owner == null)
                Owner = "";
            using (RegistryKey k = RegistryData.OpenLicenceKey(Registry.CurrentUser, "Licence", true))
            {
                k.SetValue(null, SerialKey);
                k.SetValue("Owner", Owner);
                // Ticks are written as a QWord so Read can rebuild exactly the same DateTime.
                k.SetValue("TrialStart", TrialStart.Ticks, RegistryValueKind.QWord);
                k.SetValue("earlyWarning", DontShowWarning ? 1 : 0, RegistryValueKind.DWord);
            }
        }
        private static CurrentUserRegistryData shared = null;
        public static CurrentUserRegistryData Shared
        {
            set
            {
                // Assigning null only clears the slot and leaves the registry untouched.
                shared = value;
                if (shared != null)
                    shared.Write();
            }
            get
            {
                return shared;
            }
        }
        /// <summary>
        /// A fresh instance that is written without changes therefore records the trial as starting
        /// now.
        /// </summary>
        public DateTime TrialStart = DateTime.Now;


    }
    public class LocalMachineRegistryData : RegistryData
    {
        public static LocalMachineRegistryData Read()
        {
            using (RegistryKey a = RegistryData.OpenLicenceKey(Registry.LocalMachine, "License", false))
            {
                if (a == null) return null;
                LocalMachineRegistryData rData = new LocalMachineRegistryData();
                rData.SerialKey = a.GetValue(null) as string;
                rData.Owner = a.GetValue("Owner") as string;
                return rData;
            }
        }
        /// <summary>
        /// Same null normalization as the per-user writer, but only the serial key and owner are
        /// stored at machine level.
        /// </summary>
        public override void Write()
        {
            if (SerialKey == null)
                SerialKey = "";
            if (Owner == null)
                Owner = "";
            using (RegistryKey key = RegistryData.OpenLicenceKey(Registry.LocalMachine, "License", true))
            {
                key.SetValue(null, SerialKey);
                key.SetValue("Owner", Owner);
            }
        }
        private static LocalMachineRegistryData shared = null;
        public static LocalMachineRegistryData Shared
        {
            set
            {
                shared = value;
                if (shared != null)
                    shared.Write();
            }
            get
            {
                return shared;
            }
        }
    }
}
