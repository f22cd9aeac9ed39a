/*
 * A Stream over a native XStream: a field of an object opened for reading (output true) or for
 * writing. Every live wrapper is kept in a static list, locked on the list itself, so that Get
 * turns a handle back into its wrapper. Dispose closes the native stream once and unregisters it.
 */
using System;
using System.Collections.Generic;
using System.IO;

using XAMSDK.Types;

namespace XAMSDK
{
	/// <summary>
	/// Wraps a native XStream handle as a .NET Stream. The owner handle and field name are kept
	/// because Length is read from the field, not from the stream.
	/// </summary>
	public class XStream : Stream
	{
		XAMHandle owner;
		XString fieldName;
		XStreamHandle xsh;
		/// <summary>
		/// True when the stream was opened read-only. It decides CanRead, CanSeek and CanWrite.
		/// </summary>
		bool output;
		/// <summary>
		/// Set by Dispose or by the asynchronous Close, so the native close runs at most once.
		/// </summary>
		bool closed = false;

		internal static List<XStream> objects = new List<XStream>();

		internal XStream(XAMHandle o, XString fn, XStreamHandle h, bool outputStream)
		{
			lock(objects){
				owner     = o;
				fieldName = fn;
				xsh       = h;
				output    = outputStream;

				objects.Add(this);
			}
		}

		/// <summary>
		/// Returns null when no registered wrapper has this handle. Unlike XSet.Get, it does not
		/// make a new wrapper.
		/// </summary>
		internal static XStream Get(XStreamHandle h){
			lock(objects){
				return objects.Find(delegate(XStream s){return s.xsh == h;});
			}
		}

		internal static XStream Open(XAMHandle o, XString fn, XString mode){
			XStreamHandle h;
			int status = Imports.XAM_OpenXStream(o, fn, mode, out h);
			Helpers.CheckAndThrow(status, "XAM_OpenXStream");
			// Only the read-only mode gives a readable, seekable stream. Any other mode string
			// yields a write-only one.
			return new XStream(o, fn, h, (string)mode == Constants.XSTREAM_MODE_READ_ONLY);
		}

		public override bool CanRead
		{
			get { return output; }
		}

		public override bool CanSeek
		{
			get { return output; }
		}

		public override bool CanWrite
		{
			get { return !output; }
		}

		/// <summary>
		/// Asks the owning object for the field's length, so the result does not depend on the
		/// current position.
		/// </summary>
		public override long Length
		{
			get {
				long length = 0;
				int status = Imports.XAM_GetFieldLength(owner, fieldName, out length);
				Helpers.CheckAndThrow(status, "XAM_GetFieldLength");
				return length;
			}
		}

		public override long Position
		{
			get {
				long position = 0;
				int status = Imports.XStream_Tell(xsh, out position);
				Helpers.CheckAndThrow(status, "XStream_Tell");
				return position;
			}
			set {
				Seek(value, SeekOrigin.Begin);
			}
		}

		public override int Read(byte[] buffer, int offset, int count){
			// With offset 0 the native call fills the caller's array directly. Otherwise it reads
			// into a temporary array of count bytes and copies only what was read: with offset 4,
			// count 10 and 6 bytes read, 6 bytes land in positions 4 to 9.
			byte[] b = (0 == offset) ? buffer : new byte[count];
			long read = 0;
			int status = Imports.XStream_Read(xsh, b, count, out read);
			Helpers.CheckAndThrow(status, "XStream_Read");
			if(b != buffer)
				Array.Copy(b, 0, buffer, offset, read);
			return (int)read;
		}

		public override void Write(byte[] buffer, int offset, int count){
			byte[] b = buffer;
			// The native call reads the array from its start, so any slice other than the whole
			// array is copied first: offset 2 and count 3 send a new 3-byte array.
			if(0 != offset || count != buffer.Length){
				b = new byte[count];
				Array.Copy(buffer, offset, b, 0, count);
			}
			long written = 0;
			int status = Imports.XStream_Write(xsh, b, count, out written);
			Helpers.CheckAndThrow(status, "XStream_Write");
		}

		public override long Seek(long offset, SeekOrigin origin){
			// SeekOrigin.Begin maps to the default SEEK_SET. The new position is then read back
			// through XStream_Tell.
			long whence = Constants.XSTREAM_SEEK_SET;
			if(origin == SeekOrigin.Current)
				whence = Constants.XSTREAM_SEEK_CUR;
			else if(origin == SeekOrigin.End)
				whence = Constants.XSTREAM_SEEK_END;
			int status = Imports.XStream_Seek(xsh, offset, whence);
			Helpers.CheckAndThrow(status, "XStream_Seek");
			return Position;
		}

		public XAsyncObject Read(byte[] buffer, Int64 opID, XAsyncCallback callback){
			XAsyncHandle h;
			// The asynchronous calls use the whole buffer's length as the count.
			int status = Imports.XStream_AsyncRead(xsh, buffer, buffer.Length, opID, callback, out h);
			Helpers.CheckAndThrow(status, "XStream_AsyncRead");
			return new XAsyncObject(h, XAsyncType.XStreamRead);
		}

		public XAsyncObject Write(byte[] buffer, Int64 opID, XAsyncCallback callback){
			XAsyncHandle h;
			int status = Imports.XStream_AsyncWrite(xsh, buffer, buffer.Length, opID, callback, out h);
			Helpers.CheckAndThrow(status, "XStream_AsyncWrite");
			return new XAsyncObject(h, XAsyncType.XStreamWrite);
		}

		/// <summary>
		/// Closes the native stream asynchronously; the wrapper is then closed and unregistered, so
		/// that Dispose does not close it again.
		/// </summary>
		public XAsyncObject Close(Int64 opID, XAsyncCallback callback){
			XAsyncHandle h;
			// Unregistering under the lock keeps Get from finding a stream that is being closed.
			lock(objects){
				int status = Imports.XStream_AsyncClose(xsh, opID, callback, out h);
				Helpers.CheckAndThrow(status, "XStream_AsyncClose");
				closed = true;
				objects.Remove(this);
			}
			return new XAsyncObject(h, XAsyncType.XStreamClose);
		}

		public override void Flush(){
		}

		public override void SetLength(long value){
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing){
			// After an asynchronous Close this block is skipped, so only the base Stream disposal
			// runs.
			if(!closed){
				closed = true;
				lock(objects){
					int status = Imports.XStream_Close(xsh);
					Helpers.CheckAndThrow(status, "XStream_Close");

					objects.Remove(this);
				}
			}
			base.Dispose(disposing);
		}
	}
}
