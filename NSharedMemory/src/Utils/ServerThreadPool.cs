using System;
using System.Collections;
using System.Threading;

namespace NSharedMemory.Utils {
	/// <summary>
	/// ServerThreadPool runs queued work items on a bounded set
	/// of background threads that it creates on demand.
	///
	/// A shared instance is available through ServerThreadPool.Shared.
	/// Work is queued up by calling QueueUserWorkItem().
	/// </summary>
	public sealed class ServerThreadPool : IDisposable {

		/// <summary>
		/// Gets the singleton pool
		/// </summary>
		public static ServerThreadPool Shared {
			get {
				// Created on first use, with at most 25 normal-priority threads.
				if(shared == null) shared = new ServerThreadPool(25,ThreadPriority.Normal);
				return shared;
			}
		}
		// Internal only data members
		private static ServerThreadPool shared;

		public ServerThreadPool(int nThread,ThreadPriority p) {
			num_thread = nThread;
			priority = p;
		}
		~ServerThreadPool() {
		}
		bool running;
		string name;
		int num_thread;

		ThreadPriority priority;

		/// <summary>
		/// Gets and sets the name of the pool for unlucky debuggers
		/// </summary>
		public string Name {
			get {
				if(name==null) name = GetType().Name;
				return name;
			}
			set {
				name = value;
			}
		}

		/// <summary>
		/// Aborts all worker threads and releases the pool's resources.
		/// </summary>
		public void Dispose() {
			if(workers!=null) {
				running = false;
				System.GC.SuppressFinalize(this);
				foreach(Thread thread in workers) thread.Abort();
				workers = null;
				iddle = 0;
				waitHandle.Close();
			}
		}
		class Work {
			public WaitCallback Callback;
			public object State;
			public Work(WaitCallback c,object _state) {
				Callback = c;
				State = _state;
			}
		}
		// Internal only begins here
		int iddle;
		ArrayList workers;
		Queue workQueue;
		ManualResetEvent waitHandle;

		/// <summary>
		/// DoWork is the delegate target for all work threads. Work that
		/// this class will do is maintained in a work queue.  It gets a
		/// work item from the queue and executes it, in an endless loop
		/// </summary>
		private void DoWork() {
			for(;;) {
				try {
					// iddle counts workers blocked in the wait; QueueUserWorkItem reads it to
					// decide whether to start a new thread.
					iddle++;
					try {
						waitHandle.WaitOne();
					}
					finally {
						iddle--;
					}
					// Dispose clears workers, so a worker that wakes afterwards ends.
					if(workers==null) break;
					Work work = new Work(null,null);
					// The event stays set while items are queued. The last dequeue resets it under
					// the same lock that Enqueue uses to Set, so a new item cannot be missed.
					// Several woken workers may find the queue empty and run nothing.
					lock(workQueue.SyncRoot) {
						if(workQueue.Count > 0)
							work = (Work)workQueue.Dequeue();
						if(workQueue.Count == 0)
							waitHandle.Reset();
					}
					if(work.Callback!=null) work.Callback(work.State);
				}
				catch(ThreadAbortException) {
					// While the pool is running, an abort is cancelled and the worker keeps
					// serving. After Dispose the abort ends the thread.
					if(running) Thread.ResetAbort();
				}
				catch {
					// Any other exception removes the worker and rethrows. That ends the thread,
					// and an unhandled exception on a thread ends the process.
					lock(workQueue.SyncRoot) workers.Remove(Thread.CurrentThread);
					throw;
				}
			}
		}

		/// <summary>
		/// Start threads.
		/// </summary>
		private void Start() {
			if(workers==null) {
				running = true;
				System.GC.ReRegisterForFinalize(this);
				waitHandle = new ManualResetEvent(false);
				workQueue = new Queue();
				workers = new ArrayList();
			}
		}
		private void CreateThread() {
			Thread thread = new Thread(new ThreadStart(DoWork));
			thread.Priority = priority;
			// Worker names look like "ServerThreadPool-0".
			thread.Name = string.Format("{0}-{1}",Name,workers.Count);
			thread.IsBackground = true;
			workers.Add(thread);
			thread.Start();
		}

		/// <summary>
		/// Gives a string describing this thread pool
		/// </summary>
		public override string ToString() {
			return string.Format("{0} ({1})",Name,GetHashCode());
		}

		/// <summary>
		/// Base method to queue work items.  Will serialize multiple
		/// calls if necessary, and kick off other threads if warranted.
		/// </summary>

		public void QueueUserWorkItem(WaitCallback c,object state) {
			Start();
			Work work = new Work(c,state);
			lock(workQueue.SyncRoot) {
				workQueue.Enqueue(work);
				waitHandle.Set();
				// A thread is added only when none is idle and the cap is not reached; otherwise
				// the item waits for a busy worker.
				if(iddle==0 && workers.Count < num_thread) CreateThread();
			}
		}
		public bool OwnsThread(Thread t) {
			foreach(Thread th in workers)	if(t==th) return true;
			return false;
		}
	}
}
