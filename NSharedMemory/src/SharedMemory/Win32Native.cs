/*
 * Declares managed signatures for the Kernel32 functions the shared-memory code uses. They cover
 * creating, opening and mapping named file-mapping objects, querying memory regions, named events
 * and waits, and atomic updates of 32-bit values by address. Handles and addresses come back as
 * raw IntPtr values, and nothing here releases them; CloseHandle and UnmapViewOfFile are declared
 * for that. Every import sets SetLastError, so after a failed call Marshal.GetLastWin32Error gives
 * the Win32 error code.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

namespace NSharedMemory.SharedMemory
{
	/// <see cref="http://source.winehq.org/source/include/winnt.h"/>
	[SuppressUnmanagedCodeSecurity()]
	class Win32Native
	{
		const string KERNEL32 = "Kernel32.dll";

		/// <summary>
		/// Cast to IntPtr, this is the handle value that makes CreateFileMapping back the mapping
		/// with the system paging file instead of an open file.
		/// </summary>
		public const int INVALID_HANDLE_VALUE = -1;

		public enum StdHandle : int
		{
			STD_INPUT_HANDLE = -10,
			STD_OUTPUT_HANDLE = -11,
			STD_ERROR_HANDLE = -12
		}

		#region System

		[StructLayout(LayoutKind.Sequential)]
		public struct SYSTEM_INFO
		{
			public uint reserved;
			public int dwPageSize;
			public IntPtr lpMinimumApplicationAddress;
			public IntPtr lpMaximumApplicationAddress;
			public IntPtr dwActiveProcessorMask;

			public uint dwNumberOfProcessors;
			public uint dwProcessorType;
			public uint dwAllocationGranularity;
			public ushort wProcessorLevel;
			public ushort wProcessorRevision;
		};

		[DllImport(KERNEL32, SetLastError = true)]
		public extern static void GetSystemInfo(out SYSTEM_INFO lpSystemInfo);

		#endregion

		#region File

		/// <summary>
		/// The 64-bit maximum size is split into 32-bit halves; for example, 0x100001000 bytes is
		/// passed as high 1, low 0x1000. A non-null name lets other processes reach the same
		/// mapping through OpenFileMapping.
		/// </summary>
		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static IntPtr CreateFileMapping(		
			IntPtr hFile,             
			IntPtr secAttributes, 
			ProtectionLevel dwProtect,
			int dwMaximumSizeHigh,    
			int dwMaximumSizeLow,
			String lpName);		

		/// <summary>
		/// Wraps an IntPtr so a size is marshaled at pointer width (4 bytes in a 32-bit process, 8
		/// in a 64-bit one) while callers still pass int or long through the implicit conversions.
		/// These go through IntPtr's explicit casts, which throw OverflowException when the value
		/// does not fit, such as a long above Int32.MaxValue in a 32-bit process.
		/// </summary>
		public struct NativeInt
		{
			IntPtr Value;
			public static implicit operator Int32(NativeInt ni)	{ return (Int32) ni.Value; }
			public static implicit operator NativeInt(Int32 i)	{ NativeInt ni = new NativeInt(); ni.Value = (IntPtr)i; return ni; }
			public static implicit operator Int64(NativeInt ni)	{ return (Int64) ni.Value; }
			public static implicit operator NativeInt(Int64 i)	{ NativeInt ni = new NativeInt(); ni.Value = (IntPtr)i; return ni; }
			public static implicit operator IntPtr(NativeInt ni){ return ni.Value; }
			public static implicit operator NativeInt(IntPtr i)	{ NativeInt ni = new NativeInt(); ni.Value = i; return ni; }
			public override string ToString()						{ return "" + Value; }
		}

		public struct MEMORY_BASIC_INFORMATION
		{
			public IntPtr BaseAddress;
			public IntPtr AllocationBase;
			public uint AllocationProtect;
			public NativeInt RegionSize;
			public uint State;
			public uint Protect;
			public uint Type;

			/// <summary>
			/// Counts three pointer-sized fields (BaseAddress, AllocationBase, RegionSize) plus
			/// four 4-byte fields, so 3 * 4 + 16 = 28 bytes in a 32-bit process.
			/// </summary>
			internal static int SizeOf()
			{
				return 3 * IntPtr.Size + 16;
			}
		}

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		private extern static int VirtualQuery(		
			IntPtr lpAddress,             
			out MEMORY_BASIC_INFORMATION lpBuffer, 
			NativeInt sizeOfLpBuffer);		

		/// <summary>
		/// Supplies the buffer size so callers pass only the address; the result is the number of
		/// bytes written into lpBuffer, and zero means the query failed.
		/// </summary>
		public static int VirtualQuery(IntPtr lpAddress, out MEMORY_BASIC_INFORMATION lpBuffer)
		{
			return VirtualQuery(lpAddress, out lpBuffer, MEMORY_BASIC_INFORMATION.SizeOf());
		}

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static bool CloseHandle(		
			IntPtr handle); 		
 
		public enum ProtectionLevel : int
		{
			PAGE_NOACCESS = 0x01,
			//
			// Summary:
			//     The file view has Read-Only status, and any attempt to write to a file results
			//     in an access violation.
			PAGE_READONLY = 0x02,
			//
			// Summary:
			//     The file view has Read-Write status. You can write to the file view.
			PAGE_READWRITE = 0x04,
			PAGE_WRITECOPY = 0x08,
			PAGE_EXECUTE = 0x10,
		}

		/// <summary>
		/// The offset is split into high and low halves like the size in CreateFileMapping, and 0
		/// bytes to map maps from the offset to the end of the mapping. IntPtr.Zero means failure.
		/// </summary>
		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static IntPtr MapViewOfFile(		
			IntPtr hFileMappingObject,
			FileMap dwDesiredAccess,
			int dwFileOffsetHigh, 
			int dwFileOffsetLow, 
			int dwNumberOfBytesToMap);

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static bool UnmapViewOfFile(		
			IntPtr map); 		

		public enum FileMap : int
		{
			FILE_MAP_READ = 0x04,
			FILE_MAP_WRITE = 0x02,
			FILE_MAP_COPY = 0x01,
			FILE_MAP_ALL_ACCESS = 0xF001F,
		}

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static IntPtr OpenFileMapping(		
			FileMap dwDesiredAccess,
			bool bInheritHandle,
			String lpName); 		

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static int GetFileSize(		
			IntPtr hFile,     
			out int lpFileSizeHigh); 		

		/// <summary>
		/// Arrays marshal as a pointer to their first element, so this overload lets a caller pass
		/// null when the high 32 bits of the size are not needed.
		/// </summary>
		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static int GetFileSize(		
			IntPtr hFile,     
			int[] lpFileSizeHigh); 		

		#endregion

		#region Synchronization

		/* These are only partial interfaces. */

		public const int ERROR_INVALID_HANDLE = 6;
		public const int STANDARD_RIGHTS_REQUIRED = 0xF0000;
		/// <summary>
		/// SYNCHRONIZE is declared below, which C# constants allow; the value is 0xF0000 | 0x100000
		/// | 0x3 = 0x1F0003.
		/// </summary>
		public const int EVENT_ALL_ACCESS = (STANDARD_RIGHTS_REQUIRED | SYNCHRONIZE | 0x3);
		public const int EVENT_MODIFY_STATE = 2;
		public const int SYNCHRONIZE = 0x100000;
		public const int INFINITE = -1;
		public const int WAIT_ABANDONED = 0x00000080;
		public const int WAIT_OBJECT_0 = 0x00000000;
		public const int WAIT_TIMEOUT = 0x00000102;

		/// <summary>
		/// The flags are Int32, nonzero meaning true. A manual-reset event stays signaled until
		/// ResetEvent, and an auto-reset one clears after releasing one waiter. Null attributes
		/// give default security, and a name lets another process open the event through OpenEvent.
		/// </summary>
		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static IntPtr CreateEvent(		
			SecurityAttributes lpEventAttributes,
			Int32 bManualReset, 
			Int32 bInitialState, 
			String lpName); 		

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static IntPtr OpenEvent(		
			Int32 dwDesiredAccess,
			bool bInheritHandle,
			String lpName);

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static bool SetEvent(		
			IntPtr hEvent); 

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static bool ResetEvent(		
			IntPtr hEvent); 

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static int WaitForSingleObject(		
			IntPtr hHandle,  
			int dwMilliseconds); 

		#endregion

		#region InterlockedXxx

		/// <summary>
		/// Destination can point into a mapped view, so processes sharing that view update the
		/// value atomically; Exchange is stored only if the current value equals Comperand, and the
		/// prior value is returned.
		/// </summary>
		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static int InterlockedCompareExchange(		
			IntPtr Destination,
			int Exchange,
			int Comperand); 		

		/// <summary>
		/// Increment and decrement return the resulting value, while InterlockedExchange and
		/// InterlockedExchangeAdd return the value held before the change.
		/// </summary>
		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static int InterlockedDecrement(		
			IntPtr lpAddend); 		

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static int InterlockedIncrement(		
			IntPtr lpAddend); 		

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 
		public extern static int InterlockedExchange(		
			IntPtr Target,
			int Value); 		

		[DllImport(KERNEL32, SetLastError=true), SuppressUnmanagedCodeSecurity()] 

		public extern static int InterlockedExchangeAdd(		
			IntPtr Addend,
			int Value); 		

		#endregion
 
		/// <summary>
		/// Declared as a class so it is marshaled as a pointer and a null reference passes a null
		/// pointer; Length must hold the structure's own size, which the constructor sets.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
    public class SecurityAttributes
    {
        public int Length;
        public IntPtr securityDescriptor = IntPtr.Zero;
        public bool inheritHandle = false;
        public SecurityAttributes()
        {
            Length = Marshal.SizeOf(typeof(SecurityAttributes));
        }
    } 
	}
}
