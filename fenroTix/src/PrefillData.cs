/*
 * Pairs a native prefill block with a managed string dictionary that the indexer reads. The
 * constructor makes sure the native module is loaded before it asks the engine for a new block.
 * Internal code gets the block's pointer through Data, which refuses once the object is disposed.
 * Dispose hands the block back to the engine once and clears the pointer, so later calls do
 * nothing. The static strings name the prefill fields, each written as an underscore, a section, a
 * dot and a field name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace fenroTix
{
    /// <summary>
    /// Prefill data object
    /// </summary>
    /// <remarks>
    /// Specifies the pre-fill data for an fenroTix web purchase. It is a wrapper
    /// over a native binary blob. If you don't dispose of it then on the C side
    /// all the memory allocated for it will leak as C objects are unmanaged.
    /// </remarks>
    public class PrefillData : IDisposable
    {
        /// <summary>
        /// The lookup behind the indexer; the constructor creates it last, only after the native
        /// block has been obtained.
        /// </summary>
        internal Dictionary<String, String> values;
        /// <summary>
        /// The native block's pointer: non-null from construction until disposal, null afterwards;
        /// Data and both release paths test it against null to know whether the block is still
        /// live.
        /// </summary>
        internal unsafe byte* data;

        /// <summary>
        /// Constructor
        /// </summary>
        public unsafe PrefillData()
        {
            //this will make sure the dll gets loaded, to allow C++ objects to call into us
            Module1.AssureLoad();

            // The engine returns the new block here, and a null return is read as a failed
            // allocation.
            byte* ptr = Module1.eWeb_NewPrefillData();
            // The pointer is stored before the check, but when it is null the constructor throws,
            // so no caller ever receives an object without a block.
            data = ptr;
            if (ptr == null)
            {
                // A failed native allocation is reported the same way a failed managed allocation
                // would be.
                throw new OutOfMemoryException();
            }
            // The dictionary starts empty; nothing in this class adds to it, so the indexer
            // returns whatever other code places in it.
            values = new Dictionary<string, string>();
        }


        #region Implementation
        /// <summary>
        /// Performs the same release as Dispose(true): frees the block if one is held, then clears
        /// the pointer so that a repeated call finds null and does nothing.
        /// </summary>
        private unsafe void InternalDispose()
        {
            byte* ptr = data;
            if (ptr != null)
            {
                // The pointer is passed to the engine only when it is non-null, so the engine is
                // never asked to free a null block.
                Module1.eWeb_DisposePrefillData(ptr);
            }
            // Clearing the pointer keeps the block from being freed twice and makes Data throw
            // from then on.
            data = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the prefill data values
        /// </summary>
        /// <param name="key">The key of the data to fecth</param>
        /// <returns>The string value or null if not found</returns>
        public String this[String key]
        {
            get
            {
                // The key is checked before it is read, so a missing key gives null instead of a
                // KeyNotFoundException; a null key still throws ArgumentNullException from
                // Dictionary, and a key stored with a null value also reads as null.
                if (values.ContainsKey(key))
                {
                    return values[key];
                }
                return null;
            }
        }

        /// <summary>
        /// Gateway for internal code that passes the block to native calls; after disposal it
        /// throws ObjectDisposedException rather than handing out a null pointer.
        /// </summary>
        internal unsafe byte* Data
        {
            get
            {
                if (data == null)
                {
                    throw new ObjectDisposedException("PrefillData");
                }
                return data;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Native memory is released only when b is true; a call with false frees nothing and
        /// leaves the pointer as it is. The method is virtual so that a derived class can override
        /// it and add its own cleanup.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
        {
            //if it's a real disposal, not something from the finalizer, dispose of the C data,
            //because it may never come to finalization, ans will leak
            if (b)
            {
                // The pointer is copied into a local, tested, and then cleared, so a second
                // Dispose finds null and makes no native call.
                byte* ptr = data;
                if (ptr != null)
                {
                    Module1.eWeb_DisposePrefillData(ptr);
                }
                data = null;
            }
        }

        /// <summary>
        /// The dispose method
        /// </summary>
        public void Dispose()
        {
            // The native block is released first; only then is the garbage collector told that no
            // finalizer needs to run for this object.
            Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object, since the native
            // block has already been released.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Data key name constants
        //Prefill data key names
        public static string Key_CartItem0_ActivationID = "_CartItem0.ActivationID";
        /// <summary>
        /// Four cart slots, numbered 0 to 3, each with the same five fields: ActivationID,
        /// Quantity, SerialNumberExtraData, SerialNumberPromptedData and SkuRefNum.
        /// </summary>
        public static string Key_CartItem0_Quantity = "_CartItem0.Quantity";
        public static string Key_CartItem0_SerialNumberExtraData = "_CartItem0.SerialNumberExtraData";
        public static string Key_CartItem0_SerialNumberPromptedData = "_CartItem0.SerialNumberPromptedData";
        public static string Key_CartItem0_SkuRefNum = "_CartItem0.SkuRefNum";
        public static string Key_CartItem1_ActivationID = "_CartItem1.ActivationID";
        public static string Key_CartItem1_Quantity = "_CartItem1.Quantity";
        public static string Key_CartItem1_SerialNumberExtraData = "_CartItem1.SerialNumberExtraData";
        public static string Key_CartItem1_SerialNumberPromptedData = "_CartItem1.SerialNumberPromptedData";
        public static string Key_CartItem1_SkuRefNum = "_CartItem1.SkuRefNum";
        public static string Key_CartItem2_ActivationID = "_CartItem2.ActivationID";
        public static string Key_CartItem2_Quantity = "_CartItem2.Quantity";
        public static string Key_CartItem2_SerialNumberExtraData = "_CartItem2.SerialNumberExtraData";
        public static string Key_CartItem2_SerialNumberPromptedData = "_CartItem2.SerialNumberPromptedData";
        public static string Key_CartItem2_SkuRefNum = "_CartItem2.SkuRefNum";
        public static string Key_CartItem3_ActivationID = "_CartItem3.ActivationID";
        public static string Key_CartItem3_Quantity = "_CartItem3.Quantity";
        public static string Key_CartItem3_SerialNumberExtraData = "_CartItem3.SerialNumberExtraData";
        public static string Key_CartItem3_SerialNumberPromptedData = "_CartItem3.SerialNumberPromptedData";
        public static string Key_CartItem3_SkuRefNum = "_CartItem3.SkuRefNum";
        /// <summary>
        /// The single key of the Category section.
        /// </summary>
        public static string Key_Category_SelectedCategoryID = "_Category.SelectedCategoryID";
        /// <summary>
        /// Ten custom slots, Data0 to Data9, with the same strings as the custom keys in
        /// WebResultData.
        /// </summary>
        public static string Key_Custom_Data0 = "_Custom.Data0";
        public static string Key_Custom_Data1 = "_Custom.Data1";
        public static string Key_Custom_Data2 = "_Custom.Data2";
        public static string Key_Custom_Data3 = "_Custom.Data3";
        public static string Key_Custom_Data4 = "_Custom.Data4";
        public static string Key_Custom_Data5 = "_Custom.Data5";
        public static string Key_Custom_Data6 = "_Custom.Data6";
        public static string Key_Custom_Data7 = "_Custom.Data7";
        public static string Key_Custom_Data8 = "_Custom.Data8";
        public static string Key_Custom_Data9 = "_Custom.Data9";
        /// <summary>
        /// Keys of the eSeller section: affiliate, seller, two certificates, tracking and options.
        /// </summary>
        public static string Key_eSeller_AffiliateID = "_eSeller.AffiliateID";
        public static string Key_eSeller_eSellerID = "_eSeller.eSellerID";
        public static string Key_eSeller_PreviewCertificate = "_eSeller.PreviewCertificate";
        public static string Key_eSeller_TestLayoutCertificate = "_eSeller.TestLayoutCertificate";
        public static string Key_eSeller_TrackingID = "_eSeller.TrackingID";
        public static string Key_eSeller_Options = "_eSeller.Options";
        /// <summary>
        /// Billing keys of the Shopper section; BillingEmailRetype sits beside BillingEmail as a
        /// separate key.
        /// </summary>
        public static string Key_Shopper_BillingAddress1 = "_Shopper.BillingAddress1";
        public static string Key_Shopper_BillingAddress2 = "_Shopper.BillingAddress2";
        public static string Key_Shopper_BillingCity = "_Shopper.BillingCity";
        public static string Key_Shopper_BillingCompany = "_Shopper.BillingCompany";
        public static string Key_Shopper_BillingCountry = "_Shopper.BillingCountry";
        public static string Key_Shopper_BillingEmail = "_Shopper.BillingEmail";
        public static string Key_Shopper_BillingEmailRetype = "_Shopper.BillingEmailRetype";
        public static string Key_Shopper_BillingFirstName = "_Shopper.BillingFirstName";
        public static string Key_Shopper_BillingLastName = "_Shopper.BillingLastName";
        public static string Key_Shopper_BillingPhone = "_Shopper.BillingPhone";
        public static string Key_Shopper_BillingState = "_Shopper.BillingState";
        public static string Key_Shopper_BillingZip = "_Shopper.BillingZip";
        /// <summary>
        /// Shopper flags, coupon, currency and machine keys.
        /// </summary>
        public static string Key_Shopper_CanSendOtherOffers = "_Shopper.CanSendOtherOffers";
        public static string Key_Shopper_CanSendProductOffers = "_Shopper.CanSendProductOffers";
        public static string Key_Shopper_CouponName = "_Shopper.CouponName";
        public static string Key_Shopper_Currency = "_Shopper.Currency";
        public static string Key_Shopper_MachineID = "_Shopper.MachineID";
        /// <summary>
        /// Payment card keys: the CSC, month, number and year are each a separate key, followed by
        /// the payment type.
        /// </summary>
        public static string Key_Shopper_PaymentCardCSC = "_Shopper.PaymentCardCSC";
        public static string Key_Shopper_PaymentCardMonth = "_Shopper.PaymentCardMonth";
        public static string Key_Shopper_PaymentCardNumber = "_Shopper.PaymentCardNumber";
        public static string Key_Shopper_PaymentCardYear = "_Shopper.PaymentCardYear";
        public static string Key_Shopper_PaymentType = "_Shopper.PaymentType";
        /// <summary>
        /// Shipping keys, including the two separate flags ShippingIsDifferentFromBilling and
        /// ShippingIsSameAsBilling.
        /// </summary>
        public static string Key_Shopper_ShippingAddress1 = "_Shopper.ShippingAddress1";
        public static string Key_Shopper_ShippingAddress2 = "_Shopper.ShippingAddress2";
        public static string Key_Shopper_ShippingCity = "_Shopper.ShippingCity";
        public static string Key_Shopper_ShippingCompany = "_Shopper.ShippingCompany";
        public static string Key_Shopper_ShippingCountry = "_Shopper.ShippingCountry";
        public static string Key_Shopper_ShippingFirstName = "_Shopper.ShippingFirstName";
        public static string Key_Shopper_ShippingIsDifferentFromBilling = "_Shopper.ShippingIsDifferentFromBilling";
        public static string Key_Shopper_ShippingIsSameAsBilling = "_Shopper.ShippingIsSameAsBilling";
        public static string Key_Shopper_ShippingLastName = "_Shopper.ShippingLastName";
        public static string Key_Shopper_ShippingState = "_Shopper.ShippingState";
        public static string Key_Shopper_ShippingZip = "_Shopper.ShippingZip";
        /// <summary>
        /// The last prefill key, in the Shopper section.
        /// </summary>
        public static string Key_Shopper_VatID = "_Shopper.VatID";
        #endregion
    }
}
