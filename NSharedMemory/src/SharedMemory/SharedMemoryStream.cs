/*
 * Provides a two-way stream between two processes over one segment. Register 0 is a shared open
 * flag: the creator sets it to 1 and clears it when it closes. The rest of the segment is split
 * into two ring buffers at offsets both sides compute from the segment size. The creator reads
 * from the first buffer and writes to the second; the opener does the reverse. Attach ties the
 * stream's lifetime to the peer process.
 */
namespace NSharedMemory.SharedMemory {
	public class SharedMemoryStream : Utils.CircularStream {
		Segment segment;
		Segment.AtomicAddress closeFlag;
		public SharedMemoryStream(string name) {
			segment = new Segment(name);
			closeFlag = segment.Address[0];
			int segSize = segment.Size;
			// The layout holds for both register sizes. For example, with Size 4096 and 8-byte
			// registers, s=2040, so the first buffer spans 8..2048 and the second spans 2048..4096
			// with s=2048.
			int s = segSize/2-Segment.RegisterSize;
			s -=  s%Segment.RegisterSize;
			CircularSegmentBuffer outputToTarget = new CircularSegmentBuffer(segment,Segment.RegisterSize,s);
			s = segSize - s - Segment.RegisterSize;
			CircularSegmentBuffer inputFromTarget = new CircularSegmentBuffer(segment,segSize-s,s);
			SetInOut(inputFromTarget,outputToTarget);
		}
		public SharedMemoryStream(string name,int size) {
			// The event is created signalled and auto-reset, so the first wait takes its signal. A
			// second creator opening it meanwhile times out after 100 ms, and it also fails if the
			// segment already exists.
			using(GlobalEvent mutex = new GlobalEvent(name+"ev",true,true)) {
				if(!mutex.WaitOne(100) || Segment.Probe(name))
					throw new Utils.AlreadyExistException();
				segment = new Segment(name,size);
				closeFlag = segment.Address[0];
				closeFlag.Set(1);
				// Uses the real mapped size so that the layout matches what an opener computes
				// from segment.Size.
				size = segment.Size;
				int s = size/2-Segment.RegisterSize;
				s -=  s%Segment.RegisterSize;
				CircularSegmentBuffer inputFromTarget = new CircularSegmentBuffer(segment,Segment.RegisterSize,s);
				s = size - s - Segment.RegisterSize;
				CircularSegmentBuffer outputToTarget = new CircularSegmentBuffer(segment,size-s,s);
				// Reverse target and owner
				SetInOut(inputFromTarget,outputToTarget);
			}
		}
		public int SegmentSize {
			get {
				return segment.Size;
			}
		}
		public bool Creator {
			get {
				return segment.Creator;
			}
		}
		public static bool Probe(string s) {
			return Segment.Probe(s);
		}
		System.Diagnostics.Process target;

		public void Attach(int processId) {
			Attach(System.Diagnostics.Process.GetProcessById(processId));
		}
		/// <summary>
		/// Attaching the same process again does nothing; attaching a different one throws. If the
		/// process has already exited, the stream is closed at once.
		/// </summary>
		public void Attach(System.Diagnostics.Process p) {
			if(p==target) return;
			if(target!=null) throw new System.InvalidOperationException();
			target = p;
			target.Exited += new System.EventHandler(target_Exited);
			target.Disposed += new System.EventHandler(target_Exited);
			target.EnableRaisingEvents = true;
			if(target.HasExited) Close();
		}
		public System.Diagnostics.Process EndPoint {
			get {
				return target;
			}
		}
		/// <summary>
		/// Only the creator clears the shared flag and unmaps the segment, which makes Closed true
		/// for the peer.
		/// </summary>
		public override void Close() {
			base.Close();
			if(!Creator) return;
			if(!segment.Disposed) {
				closeFlag.Set(0);
				segment.Dispose();
			}
		}
		private void target_Exited(object sender,System.EventArgs e) {
			if(target!=null) {
				Close();
				target = null;
			}
		}
		public override bool Closed {
			get {
				return closeFlag.Value == 0;
			}
		}
	}
}
