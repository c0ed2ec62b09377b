/*
 * Owns a pointer to result data made by the native engine; WebEngine.Purchase wraps a non-null
 * result pointer in this class. Dispose frees the data through the engine once and clears the
 * pointer. GetOrderItem has the engine write one order line into nine 256-byte stack buffers, then
 * copies each buffer into a string field of a new WebOrderInfo, and an empty buffer becomes null.
 * The static strings name the result fields, each written as an underscore, a section, a dot and a
 * field name.
 */
using System;
using System.Runtime.InteropServices;

namespace fenroTix
{
    /// <summary>Result data object</summary>
    /// <remarks>
    /// Specifies the extra result data returned. This object is returned from SDK methods.
    /// If you don't dispose of it then on the C side
    /// all the memory allocated for it will leak as C objects are unmanaged.
    /// </remarks>
    public class WebResultData : IDisposable
    {
        /// <summary>
        /// The owned native pointer: null for an object made with the parameterless constructor,
        /// and null after disposal.
        /// </summary>
        internal unsafe byte* pResultData;

        /// <summary>
        /// Leaves the pointer null, so a later Dispose makes no native call.
        /// </summary>
        internal WebResultData()
        {
        }

        /// <summary>
        /// Takes ownership of ptr: disposing this object frees it through the engine.
        /// </summary>
        internal unsafe WebResultData(byte* ptr)
        {
            pResultData = ptr;
        }

        #region Implementation
        /// <summary>
        /// Performs the same release as Dispose(true): frees the data if a pointer is held, then
        /// clears it so a repeated call does nothing.
        /// </summary>
        private unsafe void InternalDispose()
        {
            byte* ptr = pResultData;
            if (ptr != null)
            {
                Module1.eWeb_DisposeResultData(ptr);
            }
            pResultData = null;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Native data is freed only when b is true; a call with false frees nothing and leaves the
        /// pointer as it is.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
        {
            //if it's a real disposal, not something from the finalizer, dispose of the C data,
            //because it may never come to finalization, ans will leak
            if (b)
            {
                // The pointer is copied into a local, tested, and then cleared, so a second
                // Dispose makes no second native call.
                byte* ptr = pResultData;
                if (ptr != null)
                {
                    Module1.eWeb_DisposeResultData(ptr);
                }
                pResultData = null;
            }
        }

        /// <summary>
        /// Call this when you're done using this object
        /// </summary>
        public void Dispose()
        {
            // Frees the native data first, then tells the garbage collector that no finalizer
            // needs to run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Reads one order line of the result. A field the engine leaves empty is null.
        /// </summary>
        public unsafe WebOrderInfo GetOrderItem(int index)
        {
            // The width of each of the nine field buffers, so the block holds 9 × 256 = 2304
            // bytes; field k starts at b + k × 256, so Quantity is at offset 512 and DownloadURL
            // at offset 2048.
            const int size = 256;
            // The buffers live on the stack and vanish when the method returns, so each field is
            // copied into a managed string before the return.
            sbyte* b = stackalloc sbyte[9 * size];
            // The index is cast to ushort, which wraps in an unchecked context: 65536 becomes 0
            // and -1 becomes 65535. CheckResult deals with the returned code before any buffer is
            // read.
            Module1.CheckResult(Module1.eWeb_GetOrderItemByIndex(pResultData, (ushort)index, b, b + size, b + 2 * size,
                b + 3 * size, b + 4 * size, b + 5 * size, b + 6 * size, b + 7 * size, b + 8 * size));
            // The fields are filled in the same order as the buffers in the native call (SkuRefNum
            // at 0 through DownloadURL at 8); reordering one side without the other puts values
            // into the wrong properties.
            WebOrderInfo order = new WebOrderInfo();
            order.SkuRefNum = Field(b);
            order.RedirectSkuRefNum = Field(b + size);
            order.Quantity = Field(b + 2 * size);
            order.RegistrationName = Field(b + 3 * size);
            order.SerialNumber = Field(b + 4 * size);
            order.PromptedValue = Field(b + 5 * size);
            order.ActivationID = Field(b + 6 * size);
            order.ActivationKey = Field(b + 7 * size);
            order.DownloadURL = Field(b + 8 * size);
            return order;
        }

        /// <summary>
        /// Turns one buffer into a string, with an empty value becoming null rather than an empty
        /// string.
        /// </summary>
        private static unsafe string Field(sbyte* value)
        {
            // A zero first byte means an empty field and gives null; otherwise the string is read
            // up to the first zero byte.
            return (*value != 0) ? new string(value) : null;
        }

        #region Key Names

        /// <summary>
        /// Four order slots, numbered 0 to 3, each with the same ten fields, from ActivationID to
        /// SkuName.
        /// </summary>
        public static string Key_OrderItem0_ActivationID = "_OrderItem0.ActivationID";
        public static string Key_OrderItem0_ActivationResult = "_OrderItem0.ActivationResult";
        public static string Key_OrderItem0_DownloadURL = "_OrderItem0.DownloadURL";
        public static string Key_OrderItem0_Quantity = "_OrderItem0.Quantity";
        public static string Key_OrderItem0_RedirectSkuID = "_OrderItem0.RedirectSkuID";
        public static string Key_OrderItem0_SerialNumber = "_OrderItem0.SerialNumber";
        public static string Key_OrderItem0_SerialNumberNameKey = "_OrderItem0.SerialNumberNameKey";
        public static string Key_OrderItem0_SerialNumberPromptedData = "_OrderItem0.SerialNumberPromptedData";
        public static string Key_OrderItem0_SkuID = "_OrderItem0.SkuID";
        public static string Key_OrderItem0_SkuName = "_OrderItem0.SkuName";
        public static string Key_OrderItem1_ActivationID = "_OrderItem1.ActivationID";
        public static string Key_OrderItem1_ActivationResult = "_OrderItem1.ActivationResult";
        public static string Key_OrderItem1_DownloadURL = "_OrderItem1.DownloadURL";
        public static string Key_OrderItem1_Quantity = "_OrderItem1.Quantity";
        public static string Key_OrderItem1_RedirectSkuID = "_OrderItem1.RedirectSkuID";
        public static string Key_OrderItem1_SerialNumber = "_OrderItem1.SerialNumber";
        public static string Key_OrderItem1_SerialNumberNameKey = "_OrderItem1.SerialNumberNameKey";
        public static string Key_OrderItem1_SerialNumberPromptedData = "_OrderItem1.SerialNumberPromptedData";
        public static string Key_OrderItem1_SkuID = "_OrderItem1.SkuID";
        public static string Key_OrderItem1_SkuName = "_OrderItem1.SkuName";
        public static string Key_OrderItem2_ActivationID = "_OrderItem2.ActivationID";
        public static string Key_OrderItem2_ActivationResult = "_OrderItem2.ActivationResult";
        public static string Key_OrderItem2_DownloadURL = "_OrderItem2.DownloadURL";
        public static string Key_OrderItem2_Quantity = "_OrderItem2.Quantity";
        public static string Key_OrderItem2_RedirectSkuID = "_OrderItem2.RedirectSkuID";
        public static string Key_OrderItem2_SerialNumber = "_OrderItem2.SerialNumber";
        public static string Key_OrderItem2_SerialNumberNameKey = "_OrderItem2.SerialNumberNameKey";
        public static string Key_OrderItem2_SerialNumberPromptedData = "_OrderItem2.SerialNumberPromptedData";
        public static string Key_OrderItem2_SkuID = "_OrderItem2.SkuID";
        public static string Key_OrderItem2_SkuName = "_OrderItem2.SkuName";
        public static string Key_OrderItem3_ActivationID = "_OrderItem3.ActivationID";
        public static string Key_OrderItem3_ActivationResult = "_OrderItem3.ActivationResult";
        public static string Key_OrderItem3_DownloadURL = "_OrderItem3.DownloadURL";
        public static string Key_OrderItem3_Quantity = "_OrderItem3.Quantity";
        public static string Key_OrderItem3_RedirectSkuID = "_OrderItem3.RedirectSkuID";
        public static string Key_OrderItem3_SerialNumber = "_OrderItem3.SerialNumber";
        public static string Key_OrderItem3_SerialNumberNameKey = "_OrderItem3.SerialNumberNameKey";
        public static string Key_OrderItem3_SerialNumberPromptedData = "_OrderItem3.SerialNumberPromptedData";
        public static string Key_OrderItem3_SkuID = "_OrderItem3.SkuID";
        public static string Key_OrderItem3_SkuName = "_OrderItem3.SkuName";
        /// <summary>
        /// Ten custom slots, Data0 to Data9, with the same strings as the custom keys in
        /// PrefillData.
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
        /// The single key of the eSeller section.
        /// </summary>
        public static string Key_eSeller_PublisherID = "_eSeller.PublisherID";
        /// <summary>
        /// Keys of the Order section: seller ID, preview flag, item count and order ID.
        /// </summary>
        public static string Key_Order_ESellerIDD = "_Order.ESellerID";
        public static string Key_Order_IsPreview = "_Order.IsPreview";
        public static string Key_Order_ItemCount = "_Order.ItemCount";
        public static string Key_Order_OrderID = "_Order.OrderID";
        /// <summary>
        /// Billing keys of the Shopper section; unlike the prefill keys, there is no email retype
        /// key here.
        /// </summary>
        public static string Key_Shopper_BillingAddress1 = "_Shopper.BillingAddress1";
        public static string Key_Shopper_BillingAddress2 = "_Shopper.BillingAddress2";
        public static string Key_Shopper_BillingCity = "_Shopper.BillingCity";
        public static string Key_Shopper_BillingCompany = "_Shopper.BillingCompany";
        public static string Key_Shopper_BillingCountry = "_Shopper.BillingCountry";
        public static string Key_Shopper_BillingEmail = "_Shopper.BillingEmail";
        public static string Key_Shopper_BillingFirstName = "_Shopper.BillingFirstName";
        public static string Key_Shopper_BillingLastName = "_Shopper.BillingLastName";
        public static string Key_Shopper_BillingPhone = "_Shopper.BillingPhone";
        public static string Key_Shopper_BillingState = "_Shopper.BillingState";
        public static string Key_Shopper_BillingZip = "_Shopper.BillingZip";
        /// <summary>
        /// Shipping keys of the Shopper section, with no shipping phone key.
        /// </summary>
        public static string Key_Shopper_ShippingAddress1 = "_Shopper.ShippingAddress1";
        public static string Key_Shopper_ShippingAddress2 = "_Shopper.ShippingAddress2";
        public static string Key_Shopper_ShippingCity = "_Shopper.ShippingCity";
        public static string Key_Shopper_ShippingCompany = "_Shopper.ShippingCompany";
        public static string Key_Shopper_ShippingCountry = "_Shopper.ShippingCountry";
        public static string Key_Shopper_ShippingFirstName = "_Shopper.ShippingFirstName";
        public static string Key_Shopper_ShippingLastNamee = "_Shopper.ShippingLastName";
        public static string Key_Shopper_ShippingState = "_Shopper.ShippingState";
        /// <summary>
        /// The last result key, ShippingZip, ends the Shopper shipping group.
        /// </summary>
        public static string Key_Shopper_ShippingZip = "_Shopper.ShippingZip";        
        #endregion

    }
}
