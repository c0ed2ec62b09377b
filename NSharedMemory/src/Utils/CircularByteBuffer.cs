/*
 * Byte ring buffer that blocks a reader until data arrives and a writer until space frees up. It
 * uses two auto-reset events, and each side signals the other's event after moving its own index.
 * Dispose sets both events so blocked calls wake, see the disposed flag and return.
 */
using System;
using System.Threading;

namespace NSharedMemory.Utils
{
	public sealed class CircularByteBuffer : CircularBuffer, IDisposable
	{
		public const int MINSIZE = 5;

		/// <summary>
		/// start is the next byte to read and end the next to write. One slot stays unused so that
		/// start == end means empty, which gives a capacity of buffer length minus one.
		/// </summary>
		private int start, end;

		private byte[] buffer;
		private AutoResetEvent waitRead, waitWrite;
		private bool disposed = false;

		public CircularByteBuffer(int size)
		{
			if(size < MINSIZE)
			{
				throw new ArgumentException("size should be >= " + MINSIZE);
			}
			this.buffer = new byte[size];
			this.waitRead = new AutoResetEvent(false);
			this.waitWrite = new AutoResetEvent(false);
		}

		public override void Dispose()
		{
			lock(waitRead)
			{
				if(disposed) return;
				disposed = true;
				waitRead.Set();	// release waiting readers
				waitWrite.Set();	// release waiting writers
				waitRead.Close();	// release OS resources
				waitWrite.Close();	// release OS resources
			}
		}

		public override void Write(byte[] buf, int offset, int count)
		{
			if(offset < 0 || offset + count > buf.Length) throw new ArgumentOutOfRangeException();

			while(count>0)
			{
				// Free space is start - 1 - end, wrapped: with length 8, start 0 and end 0, s
				// becomes -1 + 8 = 7, so 7 bytes fit.
				int e = end, s = start - 1;
				if(s<e) s += buffer.Length;

				int len = count;
				if(len > s-e) len = s-e;
				if(len == 0) // no space for writing
				{
					// Returns without error once the buffer is disposed, so bytes not yet copied
					// are dropped.
					if(disposed || ! waitWrite.WaitOne()) return; 
				}
				else
				{
					int len1 = len;
					if(len1 > buffer.Length-e) len1 = buffer.Length-e;
					int len2 = len - len1;

					Array.Copy(buf, offset, buffer, e, len1);
					e += len1;
					if(e==buffer.Length) e=0;
					if(len2>0)
					{
						Array.Copy(buf, offset+len1, buffer, e, len2);
						e += len2;
					}

					offset += len;
					count -= len;

					this.end = e;
					if(!disposed) waitRead.Set();
				}
			}
		}

		public override int Read(byte[] buf, int offset, int count)
		{
			if(count < 1) return 0;
			if(offset<0 || offset+count > buf.Length) throw new ArgumentOutOfRangeException();

			bool waiting;
			int s, e, len;
			do
			{
				s = this.start;
				e = this.end;
				if(e<s) e+= this.buffer.Length;
				len = count;
				if(len>e-s) len = e-s;
				if(len==0)
				{
					// -1 reports a disposed, empty buffer; a successful read may return fewer than
					// count bytes, only what is available.
					if(disposed) return -1;
					waiting = waitRead.WaitOne();
					if(!waiting) return 0;
				}else waiting = false;
			}while(waiting);		

			int len1 = len;
			if(len1 > buffer.Length-s) len1 = buffer.Length-s;
			int len2 = len - len1;

			Array.Copy(buffer, s, buf, offset, len1);
			s+=len1;
			if(s==buffer.Length) s = 0;

			if(len2 > 0)
			{
				Array.Copy(buffer, s, buf, offset+len1, len2);
				s+=len2;
			}

			this.start = s;
			if(!disposed) waitWrite.Set();

			return len;			
		}

		/** Returns number of bytes available to be read. */
		public override int Available
		{		
			get
			{
				int s, e;

				s = this.start;
				e = this.end;
				if(e<s) e+= this.buffer.Length;

				return e-s;
			}		
		}

		public override bool Disposed
		{
			get{return this.disposed;}
		}		
	}
}
