/*
 * Turns nonzero native status codes into XAMException, renders any field of an object as text, and
 * holds a shared ASCII encoder. Its nested stream classes present several part streams as one
 * logical stream. The abstract base divides the total length evenly among the parts, with the last
 * part taking the remainder, and maps a logical position to a part and an offset within it.
 * MultipartInputXStream accepts writes, and MultipartOutputXStream supports reads and seeks. Both
 * advance the shared virtualPosition and split each request at part boundaries, and any operation
 * a subclass does not override throws NotSupportedException.
 */
using System;
using System.Text;
using System.IO;

using XAMSDK.Types;

namespace XAMSDK
{
	public class Helpers
	{
		/// <summary>
		/// Callers without a handle get the fixed handle Constants.XAM_LIBRARY_HANDLE, the same one XAMException's
		/// public constructor uses.
		/// </summary>
		public static void CheckAndThrow(int inStatus, string inUserMessage){
			CheckAndThrow(Constants.XAM_LIBRARY_HANDLE, inStatus, inUserMessage);
		}
		
		/// <summary>
		/// Zero is the only success status; any other value throws, and the handle is used to look
		/// up the native error token.
		/// </summary>
		internal static void CheckAndThrow(XAMHandle inHandle, int inStatus, string inUserMessage){
			if(0 != inStatus)
			{ 
				throw new XAMException(inHandle, inStatus, inUserMessage);
			}
		}

		internal static void CheckAndThrow(XSystemHandle inHandle, int inStatus, string inUserMessage){
			CheckAndThrow((XAMHandle)inHandle, inStatus, inUserMessage);
		}

		/// <summary>
		/// Property fields come back as their value in text and stream fields as "XStream
		/// [length]". A property whose type matches none of the listed MIME types yields null, and
		/// every native call is checked, so a failing field throws instead of returning.
		/// </summary>
		internal static string GetStringRepresentationOfField(XAMHandle inXAMObject, string inFieldName){
			int status = 0;
			XString type = new XString();
			string rt = null;

			status = Imports.XAM_GetFieldType(inXAMObject, inFieldName, type);
			CheckAndThrow(status, "XAM_GetFieldType");

			// Is this field a property or an XStream?
			bool property;

			status = Imports.XAMToolkit_IsPropertyField(inXAMObject, inFieldName, out property);
			CheckAndThrow(status, "XAMToolkit_IsPropertyField");

			if(property){
				if(Constants.BOOLEAN_MIME_TYPE == type){	// bool
					bool b = false;
					status = Imports.XAM_GetBoolean(inXAMObject, inFieldName, out b);
					CheckAndThrow(status, "Get Property Field Value");
					rt = b.ToString();

				}else if(Constants.DATETIME_MIME_TYPE == type){	// string
					XString s = new XString();
					status = Imports.XAM_GetDatetime(inXAMObject, inFieldName, s);
					CheckAndThrow(status, "Get Property Field Value");
					rt = s;

				}else if(Constants.DOUBLE_MIME_TYPE == type){	// double
					double d = 0.0;
					status = Imports.XAM_GetDouble(inXAMObject, inFieldName, out d);
					CheckAndThrow(status, "Get Property Field Value");
					rt = d.ToString();

				}else if(Constants.INT_MIME_TYPE == type){	// int
					Int64 i = 0;
					status = Imports.XAM_GetInt(inXAMObject, inFieldName, out i);
					CheckAndThrow(status, "Get Property Field Value");
					rt = i.ToString();

				}else if(Constants.STRING_MIME_TYPE == type){	// string
					XString s = new XString();
					status = Imports.XAM_GetString(inXAMObject, inFieldName, s);
					CheckAndThrow(status, "Get Property Field Value");
					rt = s;

				}else if(Constants.XUID_MIME_TYPE == type){	// XUID
					byte[] xuid = new byte[Constants.XUID_SZ];
					status = Imports.XAM_GetXUID(inXAMObject, inFieldName, xuid);
					CheckAndThrow(status, "Get Property Field Value");
					
					XString xuidString = new XString();
					status = Imports.XAMToolkit_XUIDtoString(xuid, xuidString);
					CheckAndThrow(status, "XAMToolkit_XUIDtoString");
					rt = xuidString;
				}
			}else{
				Int64 size;
				status = Imports.XAM_GetFieldLength(inXAMObject, inFieldName, out size);
				CheckAndThrow(status, "XAM_GetFieldLength");

				// Stream contents are never read, only their length: a 1024-byte stream gives
				// "XStream [1024]".
				rt = "XStream [" + size.ToString() + "]";

			}

			return rt;
		}

		public static ASCIIEncoding encoder = new ASCIIEncoding();

		public abstract class MultipartXStream : Stream, IDisposable {

			internal XStream[] streams;

			protected long virtualLength   = 0;
			protected long virtualPosition = 0;

			protected int Parts {
				get {
					return streams.Length;
				}
			}

			/// <summary>
			/// This is integer division, so when virtualLength is smaller than Parts it is zero and
			/// every position lies in the last part.
			/// </summary>
			protected long DefaultPartLength {
				get {
					return virtualLength / Parts;
				}
			}

			protected int parts;
			protected bool direction;

			public override bool CanRead {
				get {
					return direction;
				}
			}

			public override bool CanSeek {
				get {
					return direction;
				}
			}

			public override bool CanWrite {
				get {
					return !direction;
				}
			}

			public override long Length {
				get {
					return virtualLength;
				}
			}

			public override long Position {
				get {
					return virtualPosition;
				}

				set {
					Seek(value, SeekOrigin.Begin);
				}
			}


			/// <summary>
			/// Close, Dispose() and a using block all come here, and every part is disposed.
			/// </summary>
			protected override void Dispose(bool disposing){

				for (int i = 0; i < streams.Length; i++)
					streams[i].Dispose();
				
				base.Dispose(disposing);
			}


			/// <summary>
			/// Every part but the last gets virtualLength / Parts bytes and the last takes the
			/// remainder: 10 bytes in 3 parts gives 3, 3 and 4.
			/// </summary>
			internal long PartLength(int partNumber){
				if(partNumber != Parts - 1)
					return virtualLength / Parts;
				
				return virtualLength - ((Parts - 1) * (virtualLength / Parts));
			}

			/// <summary>
			/// With 10 bytes in 3 parts, position 9 gives 9 / 3 = 3, which equals Parts, so it is
			/// pulled back to slice 2 with offset 9 - 6 = 3. The end position, 10, also lands in
			/// slice 2, at offset 4. Any slice past the last is pulled back to it too: 14 bytes in 5
			/// parts put position 12 in slice 4, at offset 12 - 8 = 4.
			/// </summary>
			protected void SlicePosition(long absolute, out int slice, out long offset){
				slice = DefaultPartLength == 0 ? Parts : (int)(absolute / DefaultPartLength);
				if(slice >= Parts) slice = Parts - 1;
				offset = (int)(absolute - (slice * DefaultPartLength));
			}
			
			protected void SlicePosition(out int slice, out long offset){
				SlicePosition(virtualPosition, out slice, out offset);
			}
			

			public override void Write(byte[] buffer, int offset, int count){
				throw new NotSupportedException();
			}
			
			public override int Read(byte[] buffer, int offset, int count){
				throw new NotSupportedException();
			}
			
			public override long Seek(long offset, SeekOrigin origin){
				throw new NotSupportedException();
			}
			
			public override void Flush(){
				throw new NotSupportedException();
			}
			
			public override void SetLength(long value){
				throw new NotSupportedException();
			}
			

		}
		
		public class MultipartInputXStream : MultipartXStream {

			internal MultipartInputXStream(XStream[] s, long sz){
				streams       = s;
				virtualLength = sz;
				parts         = streams.Length;
				direction     = Constants.INPUT_STREAM;
			}

			/// <summary>
			/// Clamps count to the buffer and to the bytes left before virtualLength, then writes
			/// each part at its own current position, splitting the data where the parts meet.
			/// </summary>
			public override void Write(byte[] buffer, int offset, int count){
				
				int start_slice = 0;
				int end_slice   = 0;
				long start_offset;
				
				if(buffer.Length < count + offset)
					count = buffer.Length - offset;

				if(virtualPosition + count > virtualLength)
					count = (int)(virtualLength - virtualPosition);
								
				// begin
				SlicePosition(out start_slice, out start_offset);
				
				// end
				SlicePosition((virtualPosition + count), out end_slice, out start_offset);
				
				// If this all happens within a single stream, just write and return.
				if(start_slice == end_slice)
				{
					streams[start_slice].Write(buffer, offset, count);
					virtualPosition += count;
					
				}else{
					
					int need_to_write = 0;
					int total_written = 0;
					
					// For example, 10 bytes in 3 parts, position 2 and count 5: slice 0 takes 3 -
					// 2 = 1 byte, slice 1 takes 6 - 3 = 3, and end slice 2 takes 5 - 4 = 1,
					// leaving virtualPosition at 7.
					do{
						if(start_slice < end_slice)
							need_to_write = (int)((DefaultPartLength * (start_slice + 1)) - virtualPosition);
						else
							need_to_write = count - total_written;
						
						streams[start_slice++].Write(buffer, offset + total_written, need_to_write);
						total_written   += need_to_write;
						virtualPosition += need_to_write;
						
					}while(total_written < count);
				}
			}
		}
		
		public class MultipartOutputXStream : MultipartXStream {
			
			internal MultipartOutputXStream(XStream[] s)
			{
				int i = 0;
				streams       = s;
				parts         = streams.Length;
				direction     = Constants.OUTPUT_STREAM;
				
				// Figure out the total virtual length
				for(i = 0; i < streams.Length; i++)
					virtualLength += streams[i].Length;
			}
			
			/// <summary>
			/// The part that holds the target is repositioned and every later part is put back at
			/// its start, so that a read running on into them reads from their beginning. With
			/// SeekOrigin.End the offset is added to the length, so Seek(-2, SeekOrigin.End) on 10
			/// bytes lands at 8.
			/// </summary>
			public override long Seek(long offset, SeekOrigin origin){
				// Locate the slice.
				int slice;
				long absolute = 0;
				
				switch (origin){
					
				case SeekOrigin.Begin:
					absolute = offset;
					break;
					
				case SeekOrigin.Current:
					absolute = virtualPosition + offset;
					break;
					
				case SeekOrigin.End:
					absolute = virtualLength + offset;
					break;			
				}
				
				SlicePosition(absolute, out slice, out offset);
				
				streams[slice].Seek(offset, SeekOrigin.Begin);
				for (int i = slice + 1; i < Parts; i++)
					streams[i].Seek(0, SeekOrigin.Begin);
				virtualPosition = absolute;
				return virtualPosition;
			}
			
			
			/// <summary>
			/// Clamps count as Write does and reads directly when the range stays inside one part.
			/// Otherwise it gathers the parts into a temporary buffer and copies the total out,
			/// returning the bytes actually read.
			/// </summary>
			public override int Read(byte[] buffer, int offset, int count){
				
				int read          = 0;
				
				int start_slice   = 0;
				int end_slice     = 0;
				long slice_offset = 0;
				if(buffer.Length < offset + count)
					count = buffer.Length - offset;
				
				if(virtualPosition + count > virtualLength)
					count = (int)(virtualLength - virtualPosition);
				
				// begin
				SlicePosition(out start_slice, out slice_offset);
				
				// end
				SlicePosition((virtualPosition + count), out end_slice, out slice_offset);
				
				if(start_slice == end_slice)
				{
					read = streams[start_slice].Read(buffer, offset, count);
					virtualPosition += read;
					
				}else{
					
					int need_to_read = 0;
					int total_read   = 0;
					
					byte[] gathered = new byte[count];
					
					// The loop stops early when a part returns fewer bytes than asked, and
					// otherwise after the end slice. When the range ends on a boundary, as with
					// position 0 and count 3 over 3-byte parts, end slice 1 gets a pass that asks
					// for 0 bytes.
					do{
						if(start_slice < end_slice)
							need_to_read = (int)((DefaultPartLength * (start_slice + 1)) - virtualPosition);
						else
							need_to_read = count - total_read;
						
						read = streams[start_slice++].Read(gathered, total_read, need_to_read);
						total_read      += read;
						virtualPosition += read;
						
					}while(read == need_to_read && !(start_slice > end_slice));
					
					read = total_read;
					
					Array.Copy(gathered, 0, buffer, offset, read);
				}
				
				return read;
			}



		}
	}
}
