using System.Configuration;

namespace MineTro.GUI
{
    /// <summary>
    /// Who sells this copy: its name and addresses, read from the application settings
    /// ("Distributor.Name", "Distributor.WebsiteUrl", ...). Unset addresses point at this machine
    /// or stay empty; an empty PurchaseUrl leaves the purchase to the built-in store.
    /// </summary>
    public class Distributor
    {
        static Distributor current;

        public static Distributor Current
        {
            get
            {
                if (current == null)
                    current = new Distributor();
                return current;
            }
        }

        static string Setting(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings["Distributor." + key] ?? defaultValue;
        }

        public string Name { get { return Setting("Name", "MineTro"); } }
        public string WebsiteUrl { get { return Setting("WebsiteUrl", "http://localhost/"); } }
        public string WebsiteText { get { return Setting("WebsiteText", "localhost"); } }
        public string PurchaseUrl { get { return Setting("PurchaseUrl", ""); } }
        public string StoreId { get { return Setting("StoreId", ""); } }
        public string AffiliateId { get { return Setting("AffiliateId", ""); } }
    }
}
