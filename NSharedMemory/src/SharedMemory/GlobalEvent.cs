/*
 * Wraps a named Win32 event so that separate processes can share it by name. The three-argument
 * constructor creates the event, and the one-argument constructor opens an existing one, throwing
 * Win32Exception if none exists. The raw handle is handed to the base WaitHandle without
 * ownership, so this class closes it itself in Dispose. WaitOne, Set and Reset call the Win32
 * functions directly and turn failures into Win32Exception.
 */
using System;
using System.Threading;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace NSharedMemory.SharedMemory {
	public sealed class GlobalEvent : System.Threading.WaitHandle {
		IntPtr handle;
		string name;
		public GlobalEvent(string aName,bool initialState,bool autoReset) {
			name = GetName(aName);
			// CreateEvent takes a manual-reset flag, so autoReset is inverted here.
			handle = Win32Native.CreateEvent(null,autoReset?0:1,initialState?1:0,name);
			// ownsHandle is false, so the base class leaves closing the handle to Dispose below.
			base.SafeWaitHandle = new SafeWaitHandle(handle,false);
		}
		public GlobalEvent(string aName) {
			name = GetName(aName);
			handle = Win32Native.OpenEvent(0x1F0003/*all access*/,false,name);
			if(handle==IntPtr.Zero)
				throw new System.ComponentModel.Win32Exception();
			base.SafeWaitHandle = new SafeWaitHandle(handle,false);
		}
		/// <summary>
		/// Rejects backslashes; any other name is returned unchanged.
		/// </summary>
		private string GetName(string aName) {
			if(aName.IndexOf('\\') > -1) {
				throw new ArgumentException(string.Format("{0} forbidden","'\\'"));
			}
			return aName;
		}
		public string Name {
			get {
				return name;
			}
		}
		public bool Disposed {
			get {
				return handle == IntPtr.Zero;
			}
		}

		~GlobalEvent() {
			Dispose(false);
		}
		protected override void Dispose(bool explicitDisposing) {
			GC.SuppressFinalize(this);
			base.Dispose(explicitDisposing);
			if(handle != IntPtr.Zero) {
				Win32Native.CloseHandle(handle);
				handle = IntPtr.Zero;
			}
		}
		/// <summary>
		/// Gets the underlying handle for this event
		/// </summary>
		public override IntPtr Handle {
			get {
				return handle;
			}
			// Ignoring assignment keeps handle as the single source for Disposed and for the Win32
			// calls.
			set {
				// Don't actually set, this is OK
			}
		}
		public override bool WaitOne() {
			return WaitOne(-1);
		}
		/// <summary>
		/// millis of -1 waits forever. An abandoned wait counts as not signalled, and any other
		/// result, such as a failed wait, throws with the last Win32 error.
		/// </summary>
		public bool WaitOne(int millis) {
			int rslt = Win32Native.WaitForSingleObject(handle,millis);
			switch(rslt) {
				case 0/*WAIT_OBJECT_0*/:
					return true;
				case 128/*WAIT_ABANDONED*/:
				case 258/*WAIT_TIMEOUT*/:
					return false;
				default:
					throw new System.ComponentModel.Win32Exception();
			}
		}

		/// <summary>
		/// Sets the event to signaled state
		/// </summary>
		public void Set() {
			if(!Win32Native.SetEvent(handle))
				throw new System.ComponentModel.Win32Exception();
		}
		/// <summary>
		/// Sets the event to nonsignaled state
		/// </summary>
		public void Reset() {
			if(!Win32Native.ResetEvent(handle))
				throw new System.ComponentModel.Win32Exception();
		}
	}
}
