/*
 * Enumerates the names of an object's fields that match a pattern, using a native field iterator
 * opened at construction. MoveNext asks the native side whether another name exists and then
 * fetches it. Reset closes the iterator and reopens it from the start, and Dispose closes it once.
 */
using System;
using System.Collections;

using XAMSDK.Types;

namespace XAMSDK
{
	public class XIterator : IEnumerator, IDisposable {
		
		XIteratorHandle ith;
		string pattern;
		XAMHandle xamHandle;
		
		protected bool disposed = false;
		/// <summary>
		/// A single buffer is reused for every name: Next fills this same object, so a value taken
		/// from Current changes on the next MoveNext unless it is copied.
		/// </summary>
		XString current = new XString();
		
		internal XIterator(XAMHandle h, string s){
			pattern = s;
			xamHandle = h;
			Open();
		}
		
		private void Open(){
			int status = Imports.XAM_OpenFieldIterator(xamHandle, pattern, out ith);
			Helpers.CheckAndThrow(status, "XAM_OpenFieldIterator");
		}
		
		protected void Close(){
			int status = Imports.XIterator_Close(ith);
			Helpers.CheckAndThrow(status, "Xiterator_Close");
		}
		
		internal XString Next{
			get {
				int status = Imports.XIterator_Next(ith, current);
				Helpers.CheckAndThrow(status, "XIterator_Next");
				return current;
			}
		}

		internal bool HasNext{
			get {
				bool result = false;
				int status = Imports.XIterator_HasNext(ith, out result);
				Helpers.CheckAndThrow(status, "XIterator_HasNext");
				return result;
			}
		}

		#region IEnumerator Members

		public void  Reset()
		{
			int status = Imports.XIterator_Close(ith);
			Helpers.CheckAndThrow(status, "XIterator_Close");
			Open();
		}

		public bool  MoveNext()
		{
			if(HasNext){
				current = Next;
				return true;
			}
			return false;
		}

		public object Current
		{
			get {
				return current;
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Dispose(bool disposing)
		{
			if(!disposed){
				disposed = true;
				Close();
			}		
		}

		#endregion
	}
}
