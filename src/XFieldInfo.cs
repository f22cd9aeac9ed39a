/*
 * Describes one field of an object. Its name, MIME type and read-only flag are fetched once at
 * construction, while Length, Binding, Property and Value query the native library on every
 * access. Value chooses a typed getter from the type string and returns the boxed result, or, for
 * stream fields, a text note with the length.
 */
using System;
using System.Globalization;

using XAMSDK.Types;

namespace XAMSDK
{
	public class XFieldInfo {
		
		XAMHandle xamHandle;
		XString name   = new XString();
		XString type   = new XString();
		Int64 length   = 0;
		bool binding   = false;
		bool readOnly  = false;

		internal XFieldInfo(XAMHandle xh, XString n)
		{
			xamHandle = xh;
			name      = n;
			
			int status = 0;
			
			status = Imports.XAM_GetFieldType(xh, name, type);
			Helpers.CheckAndThrow(status, "XAM_GetField");
			
			status = Imports.XAM_GetFieldReadOnly(xh, name, out readOnly);
			Helpers.CheckAndThrow(status, "XAM_GetFieldReadOnly");
			
			// The Length and Binding getters store their results in the backing fields as a side
			// effect, and these assignments make both queries run, and possibly throw, during
			// construction.
			length  = Length;
			binding = Binding; // if XStream, no binding info (not instantiated)
		}
		
		public override string ToString(){
			return "Field " + Name + ": " + Type + " " + Value + " (" + Length +
				") Binding (" + Binding + ") ReadOnly (" + ReadOnly + ")";
		}

		public XString Name{
			get{
				return name;
			}
		}

		public XString Type{
			get{
				return type;
			}
		}

		public bool ReadOnly{
			get{
				return readOnly;
			}
		}
		
		public bool Binding{
			get{
				int status = Imports.XAM_GetFieldBinding(xamHandle, name, out binding);
				Helpers.CheckAndThrow(status, "XAM_GetFieldBinding");
				return binding;
			}
		}

		public Int64 Length{
			get{
				int status = Imports.XAM_GetFieldLength(xamHandle, name, out length);
				Helpers.CheckAndThrow(status, "XAM_GetFieldLength");
				return length;
			}
		}

		public bool Property{
			get{
				bool result = false;
				int status = Imports.XAMToolkit_IsPropertyField(xamHandle, name, out result);
				Helpers.CheckAndThrow(status, "XAMToolkit_IsPropertyField");
				return result;
			}
		}

		public bool XStream{
			get{
				return !Property;
			}
		}
		
		private bool BoolValue{
			get{
				bool result = false;
				int status = Imports.XAM_GetBoolean(xamHandle, name, out result);
				Helpers.CheckAndThrow(status, "XAM_GetBoolean");
				return result;
			}
		}
		
		private long IntValue{
			get{
				Int64 myint = 0;
				int status = Imports.XAM_GetInt(xamHandle, name, out myint);
				Helpers.CheckAndThrow(status, "XAM_GetInt");
				return myint;
			}
		}

		private XUID XUIDValue{
			get{
				XUID xuid = new XUID();
				int status = Imports.XAM_GetXUID(xamHandle, name, xuid);
				Helpers.CheckAndThrow(status, "XAM_GetXUID");
				return xuid;
			}
		}
		
		private double DoubleValue{
			get{
				double mydouble = 0.0d;
				int status = Imports.XAM_GetDouble(xamHandle, name, out mydouble);
				Helpers.CheckAndThrow(status, "XAM_GetDouble");
				return mydouble;
			}
		}
		
		private XString XStringValue{
			get{
				XString mystring = new XString();
				int status = Imports.XAM_GetString(xamHandle, name, mystring);
				Helpers.CheckAndThrow(status, "XAM_GetString");
				return mystring;
			}
		}

		private DateTime DatetimeValue{
			get{
				XString mystring = new XString();
				int status = Imports.XAM_GetDatetime(xamHandle, name, mystring);
				Helpers.CheckAndThrow(status, "XAM_GetDatetime");
				// The text from the native call is parsed with DateTime.Parse under the invariant
				// culture, which throws FormatException when the text does not parse.
				return DateTime.Parse(mystring, CultureInfo.InvariantCulture);
			}
		}

		public object Value {
			get {
				object myobj = null;
				if(Property){
					// Index 25 is the first character after the shared prefix
					// application/vnd.snia.xam., so application/vnd.snia.xam.int gives 'i'. Double
					// and datetime both start with 'd', so index 26 separates them: 'o' for double
					// and 'a' for datetime. A type shorter than 26 characters throws
					// IndexOutOfRangeException, and an unmatched letter leaves the result null.
					switch (Type.ToString()[25]){
					case 'b':
						// boolean
						myobj = BoolValue;
						break;
						
					case 'i':
						// int
						myobj = IntValue;
						break;

					case 'x':
						// xuid
						myobj = XUIDValue;
						break;
						
					case 'd':
						// double or datetime
						if(Type.ToString()[26] == 'o')
							myobj = DoubleValue;
						else
							myobj = DatetimeValue;
						break;
						
					case 's':
						// string
						myobj = XStringValue;
						break;
					}
				}else{
					myobj = new XString("XStream of length " + Length.ToString());
				}
				return myobj;
			}
		}
	}
}
