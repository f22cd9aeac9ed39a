using System;
using System.Collections;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using XAMSDK.Types;

namespace XAMSDK
{
	/**
	  * @summary The abstract base class of XObject. Adds support for individual field gets and sets.
	  * 	Adds an enumerator over the fields.
	  */
	public abstract class XAMObject : IEnumerable, IDisposable
	{
		internal XAMHandle xamHandle;
		protected List<XAMObject> factoryObjects = new List<XAMObject>();
		/**
		  * @summary Loads the policies of the object. Does nothing in the base class.
		  */
		public virtual void GetPolicies()
		{
		}

		internal List<XPolicy> policyList = new List<XPolicy>();
		/**
		  * @summary Creates an XPolicy of the given type for every field matching the filter
		  * 	and adds it to the policy list.
		  */
		protected void GetPolicies(XPolicyType t, string filter)
		{
			XIterator it = CreateXIterator(filter);
			while (it.HasNext) {
				XString pname = new XString((string)it.Next);
				policyList.Add(new XPolicy(pname, t));
			}
		}

		/**
		  * Writes the stream into a multipart XStream, using one thread per part.
		  */
		public void MultipartXStreamWrite(Stream s, XString fieldName, XString mimeType, int parts, bool binding)
		{
			Helpers.MultipartXStream ms = CreateMultipartXStream(fieldName, mimeType, parts, s.Length, binding);

			long pos = 0;
			int i = 0;
			Thread[] t = new Thread[parts];
			for (i = 0; i < parts; i++)
			{
				t[i] = new MultipartThread(s, ms.streams[i], pos, (int)ms.PartLength(i));
				t[i].Start();
				pos += ms.PartLength(i);
			}

			for (i = 0; i < parts; i++)
				t[i].Join();
			ms.Close();
		}
		/**
		  * Writes the stream into a binding multipart XStream, using one thread per part.
		  */
		public void MultipartXStreamWrite(Stream s, XString fieldName, XString mimeType, int parts)
		{
			MultipartXStreamWrite(s, fieldName, mimeType, parts, true);
		}

		/**
		  * Reads all parts of a multipart XStream into the stream, using one thread per part.
		  */
		public void MultipartXStreamRead(Stream s, XString fieldName)
		{
			long pos = 0;
			int i = 0;
			Helpers.MultipartXStream ms = OpenMultipartXStream(fieldName);
			int parts = ms.streams.Length;
			Thread[] t = new Thread[parts];
			for (i = 0; i < parts; i++)
			{
				t[i] = new MultipartThread(ms.streams[i], s, pos, (int)ms.PartLength(i));
				t[i].Start();
				pos += ms.PartLength(i);
			}

			for (i = 0; i < parts; i++)
				t[i].Join();
			ms.Close();
		}

		/**
		  * @summary Deletes the specific XField.
		  *
		  * @detail Makes a call to XAM_DeleteField() for the actual implementation.
		  */
		public void DeleteField(XString fieldName)
		{
			int XamError = Imports.XAM_DeleteField(xamHandle, fieldName);
			Helpers.CheckAndThrow(XamError, "XAM_DeleteField");
		}

		/**
		* @summary Checks to se whether a XField is in the XObject.
		*
		* @detail Queries the Xobject to see whether a XField is in it.
		*/
		public bool ContainsField(XString fieldName)
		{
			bool cont = false;
			int XamError = Imports.XAM_ContainsField(xamHandle, fieldName, out cont);
			Helpers.CheckAndThrow(XamError, "XAM_ContainsField");
			return cont;
		}

		/**
		* @summary Sets a XField as binding or nonbinding.
		*/
		public void SetBinding(XString fieldName, bool binding)
		{
			int XamError;
			if (binding)
			{
				XamError = Imports.XAM_SetFieldAsBinding(xamHandle, fieldName);
				Helpers.CheckAndThrow(XamError, "XAM_SetFieldAsBinding");
			}
			else
			{
				XamError = Imports.XAM_SetFieldAsNonbinding(xamHandle, fieldName);
				Helpers.CheckAndThrow(XamError, "XAM_SetFieldAsNonbinding");
			}
		}
		/**
		* @summary Determines if the specified field is a stream.
		*
		* @detail Determines if the specified field is a stream.
		*/
		public bool IsStream(XString fieldName)
		{
			bool retVal = false;
			int XamError = Imports.XAMToolkit_IsXStreamField(xamHandle, fieldName, out retVal);
			Helpers.CheckAndThrow(XamError, "XAMToolkit_IsXStreamField");
			return retVal;
		}
		/**
		* @summary Determines if the specified field is a property.
		* 
		* @detail Determines if the specified field is a property.
		*/
		public bool IsProperty(XString fieldName)
		{
			bool retVal = false;
			int XamError = Imports.XAMToolkit_IsPropertyField(xamHandle, fieldName, out retVal);
			Helpers.CheckAndThrow(XamError, "XAMToolkit_IsPropertyField");
			return retVal;
		}
		~XAMObject()
		{
			Dispose(false);
		}
		protected bool disposed = false;

		protected virtual void Close()
		{
		}
		public List<XPolicy>.Enumerator PolicyEnumerator
		{
			get { return policyList.GetEnumerator(); }
		}

		/**
		* @summary Disposes of the managed and unmanaged resources used.
		* 
		* @detail Disposes of the managed and unmanaged resources used.  Called by both the application and the destructor.
		*/
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		public void Dispose(bool disposing)
		{
			if (disposing)
			{
				///*****Clean up any managed objects here.******/
				//Can't remove directly from Enum
				foreach (XAMObject xam in factoryObjects)
				{
					if (!xam.disposed)
						xam.Dispose();
				}
				factoryObjects.Clear();
			}
			///*****Clean up any unmanaged objects here.*******/
			if (!disposed)
			{
				disposed = true;
				Close();
			}
		}

		/// <summary>
		/// This return an XIterator which enumerates over all fields in the XObject.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return CreateXIterator("");
		}

		/**
		* Creates a string field. Use the binding option if the value should be binding.
		*/
		public void CreateField(XString fieldName, XString fieldValue, bool binding)
		{
			int XamError = Imports.XAM_CreateString(xamHandle, fieldName, binding, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_CreateString");
		}
		/**
		* Creates a binding string field.
		*/
		public void CreateField(XString fieldName, XString fieldValue)
		{
			CreateField(fieldName, fieldValue, true);
		}
		/**
		* Sets the value of a string field that already exists.
		*/
		public void SetField(XString fieldName, XString fieldValue)
		{
			int XamError = Imports.XAM_SetString(xamHandle, fieldName, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_SetString");
		}
		/**
		* Get the value of a string field into the given XString.
		*
		* @see XString
		*/
		public void GetField(XString fieldName, XString fieldValue)
		{
			int XamError = Imports.XAM_GetString(xamHandle, fieldName, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_GetString");
		}

		/**
		* Creates a XUID field. Use the binding option if the value should be binding.
		*/ 
		public void CreateField(XString fieldName, XUID fieldValue, bool binding)
		{
			int XamError = Imports.XAM_CreateXUID(xamHandle, fieldName, binding, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_CreateXUID");
		}
		/**
		* Creates a binding XUID field.
		*/ 
		public void CreateField(XString fieldName, XUID fieldValue)
		{
			CreateField(fieldName, fieldValue, true);
		}
		/**
		* Sets the value of a XUID field that already exists.
		*/
		public void SetField(XString fieldName, XUID fieldValue)
		{
			int XamError = Imports.XAM_SetXUID(xamHandle, fieldName, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_SetXUID");
		}
		/**
		 * @summary Get the value of a XUID field.
		 * 
		 * @detail Get the value of an XUID field
		 */
		public void GetField(XString fieldName, XUID fieldValue)
		{
			int XamError = Imports.XAM_GetXUID(xamHandle, fieldName, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_GetXUID");
		}

		/// <summary>
		/// Creates a datetime field from the ISO-8601 form of the given value, yyyy-MM-ddTHH:mm:ss.
		/// </summary>
		public void CreateField(XString fieldName, DateTime fieldValue, bool binding)
		{
			XString time = fieldValue.ToString("s", CultureInfo.InvariantCulture);
			int XamError = Imports.XAM_CreateDatetime(xamHandle, fieldName, binding, time);
			Helpers.CheckAndThrow(XamError, "XAM_CreateDatetime");
		}
		/// <summary>
		/// Creates a binding datetime field from the ISO-8601 form of the given value.
		/// </summary>
		public void CreateField(XString fieldName, DateTime fieldValue)
		{
			CreateField(fieldName, fieldValue, true);
		}

		/// <summary>
		/// Sets the value of a datetime field that already exists.
		/// </summary>
		public void SetField(XString fieldName, DateTime fieldValue)
		{
			XString time = fieldValue.ToString("s", CultureInfo.InvariantCulture);
			int XamError = Imports.XAM_SetDatetime(xamHandle, fieldName, time);
			Helpers.CheckAndThrow(XamError, "XAM_SetDatetime");
		}

		/// <summary>
		/// Gets the value of a datetime field and parses it whatever the current culture.
		/// </summary>
		public void GetField(XString fieldName, out DateTime fieldValue)
		{
			XString time = new XString();
			int XamError = Imports.XAM_GetDatetime(xamHandle, fieldName, time);
			Helpers.CheckAndThrow(XamError, "XAM_GetDatetime");
			fieldValue = DateTime.Parse(time, CultureInfo.InvariantCulture);
		}
		public void CreateField(XString fieldName, bool fieldValue, bool binding)
		{
			int XamError = Imports.XAM_CreateBoolean(xamHandle, fieldName, binding, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_CreateBoolean");
		}
		public void CreateField(XString fieldName, bool fieldValue)
		{
			CreateField(fieldName, fieldValue, true);
		}

		public void SetField(XString fieldName, bool fieldValue)
		{
			int XamError = Imports.XAM_SetBoolean(xamHandle, fieldName, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_SetBoolean");
		}

		public void GetField(XString fieldName, out bool fieldValue)
		{
			int XamError = Imports.XAM_GetBoolean(xamHandle, fieldName, out fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_GetBoolean");
		}

		public void CreateField(XString fieldName, double fieldValue, bool binding)
		{
			int XamError = Imports.XAM_CreateDouble(xamHandle, fieldName, binding, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_CreateDouble");
		}
		public void CreateField(XString fieldName, double fieldValue)
		{
			CreateField(fieldName, fieldValue, true);
		}

		public void SetField(XString fieldName, double fieldValue)
		{
			int XamError = Imports.XAM_SetDouble(xamHandle, fieldName, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_SetDouble");
		}

		public void GetField(XString fieldName, out double fieldValue)
		{
			int XamError = Imports.XAM_GetDouble(xamHandle, fieldName, out fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_GetDouble");
		}

		public void CreateField(XString fieldName, long fieldValue, bool binding)
		{
			int XamError = Imports.XAM_CreateInt(xamHandle, fieldName, binding, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_CreateInt");
		}
		public void CreateField(XString fieldName, long fieldValue)
		{
			CreateField(fieldName, fieldValue, true);
		}

		public void SetField(XString fieldName, long fieldValue)
		{
			int XamError = Imports.XAM_SetInt(xamHandle, fieldName, fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_SetInt");
		}

		public void GetField(XString fieldName, out long fieldValue)
		{
			int XamError = Imports.XAM_GetInt(xamHandle, fieldName, out fieldValue);
			Helpers.CheckAndThrow(XamError, "XAM_GetInt");
		}

		/*===========================Stream Operations=============================*/

		/**
		* @summary Creates an XStream field with the given mimeType.
		*
		* @detail Creates the XStream and stores it as one of the field types, binding or not.
		*/
		public XStream CreateXStream(XString fieldName, XString mimeType, bool binding)
		{
			XStreamHandle xsHandle;
			int XamError = Imports.XAM_CreateXStream(xamHandle, fieldName, binding, mimeType, out xsHandle);
			Helpers.CheckAndThrow(XamError, "XAM_CreateStream");

			return new XStream(xamHandle, fieldName, xsHandle, Constants.INPUT_STREAM);
		}
		public XStream CreateXStream(XString fieldName, XString mimeType)
		{
			return CreateXStream(fieldName, mimeType, true);
		}

		/**
		 * This function takes the desired number of parts that the resulting input stream
		 * should have. It then produces those streams enumerated with .number at the end.
		 */
		public Helpers.MultipartXStream CreateMultipartXStream(XString fieldName, XString mimeType, int parts, long size, bool binding)
		{
			int i = 0;
			int XamError = 0;
			XStreamHandle xsHandle = XStreamHandle.Null;
			XStream[] xss = new XStream[parts];
			for (i = 0; i < parts; i++)
			{
				XamError = Imports.XAM_CreateXStream(xamHandle, (string)fieldName + "." + i, binding, mimeType, out xsHandle);
				Helpers.CheckAndThrow(XamError, "XAM_CreateStream");

				xss[i] = new XStream(xamHandle, (string)fieldName + "." + i, xsHandle, Constants.INPUT_STREAM);
			}
			return new Helpers.MultipartInputXStream(xss, size);
		}
		public Helpers.MultipartXStream CreateMultipartXStream(XString fieldName, XString mimeType, int parts, long size)
		{
			return CreateMultipartXStream(fieldName, mimeType, parts, size, true);
		}
		/**
		 * @param fieldName exactly as written when using CreateMultipartXStream().
		 */
		public Helpers.MultipartXStream OpenMultipartXStream(XString fieldName)
		{
			int i = 0;
			int count = 0;
			XIterator it = CreateXIterator(fieldName);
			while (it.MoveNext()) { count++; }
			XStream[] xss = new XStream[count];
			it.Reset();
			for (i = 0; i < count; i++)
			{
				it.MoveNext();
				xss[i] = XStream.Open(xamHandle, new XString((string)(XString)it.Current), Constants.XSTREAM_MODE_READ_ONLY);
			}
			it.Dispose();
			return new Helpers.MultipartOutputXStream(xss);
		}

		/**
		* Opens a field in the object as a stream in the given mode.
		*/
		public XStream OpenXStream(XString fieldName, XString mode)
		{
			return XStream.Open(xamHandle, fieldName, mode);
		}
		/**
		 * Opens a field in the object as a readonly stream.
		 */
		public XStream OpenXStream(XString fieldName)
		{
			return XStream.Open(xamHandle, fieldName, Constants.XSTREAM_MODE_READ_ONLY);
		}

		/**
		* Opens a stream in an asynchronous manner.
		*
		* @see XStream
		*/
		public XAsyncObject OpenXStream(XString fieldName, XString mode, long opID, XAsyncCallback callback)
		{
			XAsyncHandle xah;
			int XamError = Imports.XAM_AsyncOpenXStream(xamHandle, fieldName, mode, opID,
							   callback, out xah);
			Helpers.CheckAndThrow(XamError, "XSystem_AsyncOpenXStream");
			if ((string)mode == Constants.XSTREAM_MODE_READ_ONLY)
				return new XAsyncObject(xah, XAsyncType.XStreamOpenOutput, xamHandle, fieldName);
			else
				return new XAsyncObject(xah, XAsyncType.XStreamOpenInput, xamHandle, fieldName);
		}

		/*===============================[End Stream Operations]=============================*/

		/// <summary>
		/// This return an XIterator which enumerates over the fields in the XObject matching the pattern.
		/// </summary>
		public XIterator CreateXIterator(string pattern)
		{
			return new XIterator(xamHandle, pattern);
		}
		public XFieldInfo GetFieldInfo(XString fieldName)
		{
			return new XFieldInfo(xamHandle, fieldName);
		}

		protected XAMObject()
		{
		}		

		internal class MultipartThread
		{
			private Thread myThread;

			internal MultipartThread(Stream input, Stream output, long offset, int length)
			{
				myThread = new Thread(delegate() 
				{	
					byte[] b;
					BinaryReader reader = new BinaryReader(input);
					if (input is XStream)
					{
						b = reader.ReadBytes(length);
						lock (output)
						{
							output.Seek(offset, SeekOrigin.Begin);
							output.Write(b, 0, b.Length);
						}
					}
					else
					{
						lock (input)
						{
							input.Seek(offset, SeekOrigin.Begin);
							b = reader.ReadBytes(length);
						}
						output.Write(b, 0, b.Length);
					}
				});
			}

			public static implicit operator Thread(MultipartThread t) { return t.myThread; }
		}
  }
}
