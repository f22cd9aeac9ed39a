/*
 * Wraps a native asynchronous operation handle and keeps every live wrapper in a static list, so
 * Get or the implicit conversion can turn a handle back into its wrapper. All access to the list
 * locks on the list itself. Close, reached through Dispose or the finalizer, closes the native
 * handle and unregisters the wrapper. Halt stops the operation and unregisters without closing the
 * handle. The getters read the operation's result, progress and state from the native library on
 * each access.
 */
using System;
using System.Collections.Generic;

using XAMSDK.Types;

namespace XAMSDK
{
	public class XAsyncObject : IDisposable
	{
		XAsyncHandle xah;
		XAsyncType op;
		XAMHandle xamHandle;
		XString fieldName = new XString();

		/// <summary>
		/// Because the list holds a reference, a registered wrapper stays reachable, and its
		/// finalizer cannot run until Close or Halt removes it.
		/// </summary>
		internal static List<XAsyncObject> objects = new List<XAsyncObject>();

		protected bool disposed = false;

		internal XAsyncObject(XAsyncHandle h, XAsyncType t)
		{
			lock(objects){
				xah = h;
				op  = t;

				// Add this to the list
				objects.Add(this);
			}	
		}

		internal XAsyncObject(XAsyncHandle h, XAsyncType t, XAMHandle handle, XString fn):
			this(h, t)
		{
			xamHandle  = handle;
			fieldName  = fn;
		}

		public void Dispose(){
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Dispose(bool disposing){
			if(!disposed){
				disposed = true;
				Close();
			}
		}

		~XAsyncObject(){
			Dispose(false);
		}

		public XUID XUID
		{
			get {
				XUID ret = new XUID();
				int status = Imports.XAsync_GetXUID(xah, ret);
				Helpers.CheckAndThrow(status, "XAsync_GetXUID");
				return ret;
			}

		}

		public XSet XSet
		{
			get {
				XSetHandle xsh;
				int status = Imports.XAsync_GetXSet(xah, out xsh);
				Helpers.CheckAndThrow(status, "XAsync_GetXSet");
				return XSet.Get(xsh);
			}
		}

		/// <summary>
		/// Reuses the XStream wrapper that XStream.Get finds for the returned handle. Otherwise it
		/// builds one from the object and field stored by the four-argument constructor, passing
		/// true only for an XStreamOpenOutput operation.
		/// </summary>
		public XStream Stream
		{
			get {
				XStreamHandle xsh;
				int status = Imports.XAsync_GetXStream(xah, out xsh);
				Helpers.CheckAndThrow(status, "XAsync_GetXStream");
				XStream ret = XStream.Get(xsh);
				if(null == ret){
					if(op == XAsyncType.XStreamOpenOutput){
						ret = new XStream(xamHandle, fieldName, xsh, Constants.OUTPUT_STREAM);
					}else{
						ret = new XStream(xamHandle, fieldName, xsh, Constants.INPUT_STREAM);
					}
				}
				return ret;
			}
		}
		
		public Int64 BytesRead
		{
			get {
				Int64 ret = 0;
				int status = Imports.XAsync_GetBytesRead(xah, out ret);
				Helpers.CheckAndThrow(status, "XAsync_GetBytesRead");
				return ret;
			}
		}

		public Int64 BytesWritten
		{
			get {
				Int64 ret = 0;
				int status = Imports.XAsync_GetBytesWritten(xah, out ret);
				Helpers.CheckAndThrow(status, "XAsync_GetBytesWritten");
				return ret;
			}
		}

		public int Status
		{
			get {
				int status_of_status = 0;
				// The returned value is the operation's own status; the call's status only reports
				// whether that value could be read.
				int status = Imports.XAsync_GetStatus(xah, out status_of_status);
				Helpers.CheckAndThrow(status, "XAsync_GetStatus");
				return status_of_status;
			}
		}

		public bool Completed
		{
			get {
				bool completed = false;
				int status = Imports.XAsync_IsComplete(xah, out completed);
				Helpers.CheckAndThrow(status, "XAsync_IsComplete");
				return completed;
			}
		}

		public Int64 ID
		{
			get {
				Int64 id;
				int status = Imports.XAsync_GetXOPID(xah, out id);
				Helpers.CheckAndThrow(status, "XAsync_GetXOPID");
				return id;
			}
		}

		protected void Close(){
			lock(objects){
				int status = Imports.XAsync_Close(xah);
				Helpers.CheckAndThrow(status, "XAsync_Close");

				// Remove ourself from the list
				objects.Remove(this);
			}
		}

		public void Halt(){
			lock(objects){
				int status = Imports.XAsync_Halt(xah);
				Helpers.CheckAndThrow(status, "XAsync_Halt");

				// Remove ourself from the list
				objects.Remove(this);
			}
		}
		
		public static XAsyncObject Get(XAsyncHandle h){
			lock(objects){
				return objects.Find(delegate(XAsyncObject o){return o.xah == h;});
			}
		}

		public static implicit operator XAsyncObject(XAsyncHandle h){
			return Get(h);
		}
	}
}
