using System.Runtime.InteropServices;

namespace fenroTix
{
    /// <summary>
    /// Constant and Error definitions.
    /// </summary>
    public enum ErrorCode : int
    {	
        /// <summary>
        /// This indicates some failure
        /// </summary>
        Failure = 1,

        /// <summary>
        /// This indicates that the engine is not found, invalid or not installed
        /// </summary>
        NoEngine = 2,

        /// <summary>The device to device connection cannot be made</summary>
        InetDeviceConnectionFailure = -536739837, // 0xE0020003
        /// <summary>The silent connection cannot be made and this engine doesn't allow UI connections.</summary>
        InetSilentConnectionFailure = -536739838, // 0xE0020002
        /// <summary>Internet connection cannot be made at all</summary>
        InetConnectionFailure = -536739840, // 0xE0020000
        /// <summary>An required object or file was not found</summary>
        SdkObjectNotFound = -536805367, // 0xE0010009
        /// <summary>One of the parameters suply is invalid</summary>
        SdkBadParameter = -536805368, // 0xE0010008
        /// <summary>The engine needs a DLL for operation but it was not found on the system</summary>
        SdkEngineResourceError = -536805369, // 0xE0010007
        /// <summary>The engine needs a DLL for operation but the contents are corrupted</summary>
        SdkEngineCorrupted = -536805370, // 0xE0010006
        /// <summary>For engine setup only - a new entry for the engine cannot be created</summary>
        SdkCreateEntyError = -536805371, // 0xE0010005
        /// <summary>The engine needs a required data file for operation which is not present</summary>
        SdkEngineNotInstalled = -536805372, // 0xE0010004
        /// <summary>The engine cannot register with the system and cannot be used</summary>
        SdkRegisteringError = -536805373, // 0xE0010003
        /// <summary>The operatin cannot be performed because the operatign system lacks some resource. Usualy this is the URLMON which implements URL. If you get this error on Windows 98 try upgrading to latest version of IE.</summary>
        OsFunctionalityMissing = -536674304, // E0030000
        /// <summary>The activation key (from user) was sent to the server but it didn't return serial number in response - usualy that's a server failure</summary>
        ActivationNoSNFromServer = -536543221, // E005000B
        /// <summary>The server returned serial number but it's invalid - usualy that's a server failure</summary>
        ActivationFinalizationError = -536543222, // E005000A
        /// <summary>The server requested entry of activtion key from user</summary>
        ActivationNotUnique = -536543223, // E0050009
        /// <summary>Case occurs including trying to deactivate more times than allowed, or deactivatign the wrong machine</summary>
        ActivationLimitMet = -536543224, // E0050008
        /// <summary>The server complained that it cannot find the order this activation belongs to.</summary>
        ActivationInvalidOrder = -536543225, // E0050007
        /// <summary>The download or serial is blacklisted and disabled because it was found on the Internet.</summary>
        ActivationBloacklisted = -536543226, // E0050006
        /// <summary>The server has decided this activation is an abuse based it's activation profile and disallowed activation.</summary>
        ActivationImproperUsage = -536543227, // E0050005
        /// <summary>The server doesn't know this serial number. This occurs rarely and means the server doesn't know this serial.</summary>
        ActivationUnknownSerialNumber = -536543228, // E0050004
        /// <summary>This is a server side error which can mean anytihng and could cause tis activation to fail.</summary>
        ActivationUnknownServerError = -536543229, // E0050003
        /// <summary>The activation serial number originated on a different server and the server now specifies what key to use downloads it</summary>
        ActivationUnknownKey = -536543230, // E0050002
        /// <summary>The serial number is of wrong format</summary>
        ActivationInvalidKey = -536543231, // E0050001
        /// <summary>The serial number was activated for different machine</summary>
        ActivationMachineMismatch = -536543232, // E0050000
        /// <summary>The purchase process completed, but with an error (user cancelled).  
        ///Call will be made again with TRUE for querySerialNumber. Any data required by the fenroTix
        ///check out should be written back into the myCheckoutResultStructure prior to making the second call</summary>
        EnginePurchaseNotSuccessfull = -536870908, // E0000004
        /// <summary>1An unexpected internal error occurred in the engine. If thi serror is returned from the engine it cannot get the error description because it got an error when tried to store th error description. It actualy never gets returned to user.</summary>
        EngineInternalError = -536870909, // E0000003
        /// <summary>Some of the parameters supplied on the callint the engine are incorect or missing.</summary>
        BadSdkInput = -536870912, // E0000000

        /// <summary>
        /// The Error* values are small negatives near -25000, unlike the 0xE00xxxxx family above.
        /// They are kept as distinct values, and the trailing hex shows their 32-bit
        /// two's-complement form, for example -25000 as 0xFFFF9E58.
        /// </summary>
        ErrorWrongActivationId = -25009, // 0xFFFF9E4F
        /// <summary>
        /// Each value counts upward by one from -25009 to -25000, so inserting a code would require
        /// a value outside this run.
        /// </summary>
        ErrorInvalidActivationKey = -25008, // 0xFFFF9E50
        ErrorHardwareMismatch = -25007, // 0xFFFF9E51
        ErrorUnknownActivation = -25006, // 0xFFFF9E52
        ErrorActivationLimit = -25005, // 0xFFFF9E53
        ErrorProductReturned = -25004, // 0xFFFF9E54
        ErrorSerialBlacklisted = -25003, // 0xFFFF9E55
        ErrorNoActivationSerial = -25002, // 0xFFFF9E56
        ErrorUnknownSerialNumber = -25001, // 0xFFFF9E57
        ErrorNoActivationId = -25000 // 0xFFFF9E58
    }

	
    /// <summary>
    /// Native language specific boolean true/false values
    /// </summary>
	public enum TrueOrFalse : ushort
	{
        /// <summary>value is TRUE, but value will be drawn as a hyperlink</summary>
        TrueButNoManualActivation = 0x0002,

        /// <summary>value is TRUE - serial number will be drawn as a hyperlink.</summary>
        True = 0x0001,
        
        /// <summary>value is FALSE.</summary>
        False = 0x0000,
	}

    /// <summary>
    /// CLass to provide static methods
    /// </summary>
    public class WebEngine
    {
        /// <summary>
        /// Returns true if the system is compatible with the DLL
        /// </summary>
        public static bool IsCompatible
        {
            // Marshals the result as a one-byte boolean for interop callers, matching the U1
            // marshaling used on Dispose(bool).
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The native library is loaded before the query, so this property can be read
                // before any other object is created.
                Module1.AssureLoad();
                // Any non-zero native result counts as compatible, and only zero means
                // incompatible.
                return Module1.eWeb_IsSystemCompatible() != 0;
            }
        }

        /// <summary>
        /// Runs the store's purchase. Null strings are passed on as null. Returns the order data,
        /// or null when the engine hands none back (the purchase was cancelled).
        /// </summary>
        public static unsafe WebResultData Purchase(string eSellerId, string skuRefNum, string quantity, string couponName,
            string categoryId, string affiliateId, string trackingId, string previewCertificate, string options)
        {
            Module1.AssureLoad();
            byte* result = null;
            fixed (byte* p0 = CString(eSellerId), p1 = CString(skuRefNum), p2 = CString(quantity), p3 = CString(couponName),
                p4 = CString(categoryId), p5 = CString(affiliateId), p6 = CString(trackingId),
                p7 = CString(previewCertificate), p8 = CString(options))
            {
                Module1.CheckResult(Module1.eWeb_Purchase((sbyte*)p0, (sbyte*)p1, (sbyte*)p2, (sbyte*)p3, (sbyte*)p4,
                    (sbyte*)p5, (sbyte*)p6, (sbyte*)p7, (sbyte*)p8, &result));
            }
            return (result != null) ? new WebResultData(result) : null;
        }

        /// <summary>
        /// The ASCII bytes of GetChars plus the terminating zero the engine reads up to.
        /// </summary>
        internal static byte[] CString(string str)
        {
            byte[] chars = Module1.GetChars(str);
            if (chars != null)
            {
                System.Array.Resize(ref chars, chars.Length + 1);
            }
            return chars;
        }
    }
}
