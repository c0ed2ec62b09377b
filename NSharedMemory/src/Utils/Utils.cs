using System;
using System.Threading;
using System.Diagnostics;
using System.IO;

namespace NSharedMemory.Utils {
	/// <summary>
	/// Exception raised when the app already exists
	/// </summary>
	public class AlreadyExistException : SystemException {
		public AlreadyExistException() {}
		public AlreadyExistException(Exception ex) : base("Cause",ex) {}
	}

	/// <summary>
    /// Assures that only one instance of the application is ran.	
    /// </summary>
	public class SingleApp : IDisposable
	{
		/// <summary>
		/// The File stream wrapper 
		/// </summary>
		BinaryReader reader;

		/// <summary>
		/// Create the SingleApp named by the app name
		/// </summary>
		/// <param name="name">the app name</param>
		public static SingleApp ByName(string name,string command) {
			// Only the first launch can create the segment. Any failure while creating it, not
			// just an existing instance, is reported as AlreadyExistException with the cause
			// inside.
			SingleApp ret;
			try {
				ret = new SingleApp(new SharedMemory.SharedMemoryStream(name,SharedMemory.Segment.PageSize));
			}
			catch(Exception ex) {
				// The app already exists
				if(command!=null) {
					// Opens the running copy's segment from the other side, so this stream writes
					// into the ring the owner reads. BinaryWriter.Write(string) sends a length
					// prefix followed by UTF-8 bytes, which matches ReadCommand's ReadString.
					SharedMemory.SharedMemoryStream stream = new SharedMemory.SharedMemoryStream(name);
					try {
						BinaryWriter writer = new BinaryWriter(stream);
						writer.Write(command);
					}
					finally {
						if(stream!=null) stream.Dispose();
					}
				}
				throw new AlreadyExistException(ex);
			}
			return ret;
		}
		
		public static SingleApp ByName(string name) {
			return ByName(name,null);
		}

		public static SingleApp ByFile(string command) {
			string name = System.Reflection.Assembly.GetEntryAssembly().Location;
			// Segment names reject '\' and ':', so the path is flattened: "C:\App\a.exe" becomes
			// "C//App/a.exe".
			name = name.Replace('\\','/');
			name = name.Replace(':','/');
			return ByName(name,command);

		}
		public static SingleApp ByFile() {
			return ByFile(null);
		}

		/// <summary>
		/// Create the SingleApp named by the application
		/// </summary>
		public static SingleApp ByFileAndSession(string command) {
			string name = System.Reflection.Assembly.GetEntryAssembly().Location;
			name = name.Replace('\\','/');
			name = name.Replace(':','/');
			Process current = Process.GetCurrentProcess();
			// The session id prefix gives each logon session its own instance, e.g.
			// "1-C//App/a.exe".
			name = current.SessionId + "-" + name;
			return ByName(name,command);

		}
		public static SingleApp ByFileAndSession() {
			return ByFileAndSession(null);
		}/// <summary>
		/// Create the SingleApp and register the stream for later use
		/// </summary>
		/// <param name="stream">the file ressource</param>
		private SingleApp(SharedMemory.SharedMemoryStream stream) {
			this.reader = new BinaryReader(stream);
		}

		/// <summary>
		/// Reads the command
		/// </summary>
		/// <returns>the command</returns>
		public string ReadCommand() {
			// Blocks until a whole length-prefixed string has arrived.
			return reader.ReadString();
		}

		public void Dispose() {
			// The listener must go before the stream it reads: left alone it would read past the
			// closed stream and end the process with EndOfStreamException.
			Stop();
			reader.Close();
		}

		public event RemoteAppCommand RemoteCommand;

		/// <summary>
		/// There is no exit condition, so this runs until the thread is aborted or a read throws.
		/// </summary>
		private void Listen() {
			while(true) {
				Feedback(ReadCommand());
			}
		}
		Thread listener;
		public void StartListen() {
			// A second call does nothing while a listener exists.
			if(listener!=null) return;
			listener = new Thread(new ThreadStart(Listen));
			// A background thread does not keep the process alive after the main window closes.
			listener.IsBackground=true;
			listener.Name="SingleAppThread";
			listener.Start();
		}
		FeedbackForm feebdbackForm;
		public void StartGUIListen() {
			if(feebdbackForm==null) {
				feebdbackForm = new FeedbackForm(this);
				// Reading Handle forces the window handle to be created on the calling thread,
				// which BeginInvoke needs. Call this from the UI thread so RemoteCommand is raised
				// there.
				feebdbackForm.CreateControl();
				IntPtr handle = feebdbackForm.Handle;
			}
			StartListen();
		}
		public void Stop() {
			if(listener!=null) listener.Abort();
			feebdbackForm = null;
			listener = null;
		}

		/// <summary>
		/// With the form present, RemoteCommand runs on the form's thread; otherwise it runs on the
		/// listener thread.
		/// </summary>
		private void Feedback(string cmd) {
			if(feebdbackForm!=null) feebdbackForm.DoFeedback(cmd);
			else {
				if(RemoteCommand!=null) RemoteCommand(cmd);
			}
		}

		class FeedbackForm : System.Windows.Forms.Form {
			SingleApp app;
			public FeedbackForm(SingleApp app) {
				this.app=app;
			}
			public void  DoFeedback(string cmd) {
				RemoteAppCommand doGUIFeedback = new RemoteAppCommand(ThreadFeedback);
				// BeginInvoke queues the call without waiting, so the listener goes straight back
				// to reading.
				this.BeginInvoke(doGUIFeedback,new object[]{cmd});
			}

			public void ThreadFeedback(string cmd) {
				if(app.RemoteCommand!=null) app.RemoteCommand(cmd);
			}
		}
	}

	/// <summary>
	/// A non-seekable stream that reads from one circular buffer and writes to another. Both
	/// buffers must be set before any other member is used.
	/// </summary>
	public class CircularStream : Stream {
		CircularBuffer inbuf;
		CircularBuffer outbuf;
		public CircularStream() {}
		public CircularStream(CircularBuffer input,CircularBuffer output) {
			SetInOut(input,output);
		}
		public override void Close() {
			inbuf.Dispose();
			outbuf.Dispose();
		}
		public virtual bool Closed {
			get {
				// Here only the output side decides closure; SharedMemoryStream overrides this
				// with the shared close flag.
				return outbuf.Disposed;
			}
		}
		protected void SetInOut(CircularBuffer input,CircularBuffer output) {
			inbuf = input; outbuf = output;
		}

		/// <summary>
		/// Gets the underlying buffer for reading
		/// </summary>
		public CircularBuffer Input {
			get {
				return inbuf;
			}
		}

		/// <summary>
		/// Gets the underlying buffer for writing
		/// </summary>
		public CircularBuffer Output {
			get {
				return outbuf;
			}
		}

		/// <summary>
		/// Gets the number of bytes available for reading
		/// </summary>
		public int Available {
			get {
				return inbuf.Available;
			}
		}

		public override bool CanRead {
			get {
				return !inbuf.Disposed;
			}
		}
		public override bool CanWrite {
			get {
				return !outbuf.Disposed && !Closed;
			}
		}
		public override bool CanSeek {
			get {
				return false;
			}
		}
		public override long Length {
			get {
				throw new NotSupportedException();
			}
		}
		public override long Position {
			get {
				throw new NotSupportedException();
			}
			set {
				throw new NotSupportedException();
			}
		}
		public override long Seek(long offset,SeekOrigin origin) {
			throw new NotSupportedException();
		}
		public override void SetLength(long value) {
			throw new NotSupportedException();
		}
		public override int Read(byte []buf,int offset,int len) {
			// Once the peer has closed and nothing is left to read, both buffers are released
			// and 0 tells the end of the stream, as the Stream contract has it.
			if(Closed && Available==0) {
				Close();
				return 0;
			}
			int n = inbuf.Read(buf,offset,len);
			return n<0 ? 0 : n;
		}
		public override int ReadByte() {
			return inbuf.ReadByte();
		}
		public override void WriteByte(byte b) {
			if(Closed) throw new IOException("Stream is closed");
			outbuf.WriteByte(b);
		}
		public override void Write(byte []buf,int offset,int len) {
			if(Closed) throw new IOException("Stream is closed");
			outbuf.Write(buf,offset,len);
		}
		public override void Flush() {
		}

#region Async-Sync Wrapper

		public override IAsyncResult BeginRead(byte []buffer,int offset,int count,AsyncCallback callback,object state) {
			AsyncIO async = new AsyncIO(this,buffer,offset,count,callback,state);
			// If data is already waiting, the read finishes on the caller's thread:
			// CompletedSynchronously is true and the callback runs before BeginRead returns.
			// Otherwise a pool thread blocks in Read.
			if(inbuf.Available>0 && !inbuf.Disposed) async.ReadedSynchronously(inbuf.Read(buffer,offset,count));
			else ServerThreadPool.Shared.QueueUserWorkItem(new WaitCallback(async.AsyncRead),null);
			return async;
		}
		public override IAsyncResult BeginWrite(byte []buffer,int offset,int count,AsyncCallback callback,object state) {
			AsyncIO async = new AsyncIO(this,buffer,offset,count,callback,state);
			// Writes always go to the pool, because Write can block until the reader frees space.
			ServerThreadPool.Shared.QueueUserWorkItem(new WaitCallback(async.AsyncWrite),null);
			return async;
		}
		public override int EndRead(IAsyncResult asyncResult) {
			AsyncIO async = (AsyncIO)asyncResult;
			// Blocks until the pool thread or the synchronous path has set the event.
			async.AsyncWaitHandle.WaitOne();
			return async.readed;
		}
		public override void EndWrite(IAsyncResult asyncResult) {
			asyncResult.AsyncWaitHandle.WaitOne();
			// A write that failed on the pool thread fails here, for its caller.
			if(((AsyncIO)asyncResult).error!=null) throw ((AsyncIO)asyncResult).error;
		}
		class AsyncIO : IAsyncResult,IDisposable {
			public ManualResetEvent waitHandle;
			bool isCompleted;
			bool isCompletedSynchronously;
			AsyncCallback callback;
			object state;
			byte []buffer;
			public int offset;
			public int count;
			public int readed;
			public IOException error;
			CircularStream stream;

			public AsyncIO(CircularStream cs,byte [] buffer,int offset, int count, AsyncCallback callback, object state) {
				stream = cs;
				waitHandle = new ManualResetEvent(false);
				this.callback = callback;
				this.state = state;
				this.buffer = buffer;
				this.offset = offset;
				this.count  = count;
			}
			public void Dispose() {
				waitHandle.Close();
			}

			public object AsyncState {
				get {
					return state;
				}
			}
			public bool CompletedSynchronously {
				get {
					return isCompletedSynchronously;
				}
			}
			public WaitHandle AsyncWaitHandle {
				get {
					return waitHandle;
				}
			}
			public bool IsCompleted {
				get {
					return isCompleted;
				}
			}
			public void AsyncRead(object state) {
				readed = stream.Read(buffer,offset,count);
				Completed();
			}
			public void AsyncWrite(object state) {
				try {
					stream.Write(buffer,offset,count);
				}
				catch(IOException e) {
					error = e;
				}
				Completed();
			}
			public void ReadedSynchronously(int readed) {
				isCompletedSynchronously = true;
				this.readed = readed;
				Completed();
			}
			/// <summary>
			/// The flag and the event are set before the callback runs, so a callback that calls
			/// EndRead or EndWrite returns at once.
			/// </summary>
			private void Completed() {
				isCompleted = true;
				waitHandle.Set();
				if(callback!=null) callback(this);
			}
		}
#endregion
	}
}
