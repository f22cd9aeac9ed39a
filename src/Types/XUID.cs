/*
 * Holds a unique object identifier as raw bytes, converting strings to bytes through the native
 * toolkit and back.
 */
using System;

namespace XAMSDK.Types {
	public class XUID {
		private byte[] storage = new byte[Constants.XUID_SZ];

		public XUID(){
		}
		
		public XUID(string inXUIDString){
			int status = 0;
			bool result = false;
			
			// Shortcut?
			if((inXUIDString.Length == 27 || inXUIDString.Length == 53) && inXUIDString[13] == 'e'){
				storage = Helpers.encoder.GetBytes(inXUIDString);
				return;
			}
			
			status = Imports.XAMToolkit_StringtoXUID(inXUIDString, storage);
			Helpers.CheckAndThrow(status, "XAMToolkit_StringtoXUID");

			status = Imports.XAMToolkit_IsValidXUID(storage, out result);
			Helpers.CheckAndThrow(status, "XAMToolkit_IsValidXUID");
			if(!result){
				throw new XAMException(Errors.BAD_XUID_FORMAT, "Invalid XUID");
			}
		}
		
		public XUID(byte[] inXUID){
			if(Constants.XUID_SZ < inXUID.Length){
				throw new XAMException(Errors.BAD_XUID_FORMAT, "Invalid XUID Length");
			}
			
			Array.Copy(inXUID, storage, inXUID.Length);
		}
		
		public static implicit operator byte[] (XUID x){
			return x.storage;
		}
		
		public static implicit operator string (XUID x){
			XString xuidString = new XString();

			// Only an 80-byte buffer goes through the toolkit; a buffer from the ASCII path is
			// decoded back into the same string.
			if(x.storage.Length == Constants.XUID_SZ)
			{
				int status = Imports.XAMToolkit_XUIDtoString(x, xuidString);
				Helpers.CheckAndThrow(status, "XAMToolkit_XUIDtoString");
			}else
			{
				xuidString = Helpers.encoder.GetString(x);
			}

			return xuidString;
		}

		public override string ToString(){
			return (string)this;
		}
	
		public bool IsValid{
			get
			{
				bool result = false;
				int status = Imports.XAMToolkit_IsValidXUID(storage, out result);
				Helpers.CheckAndThrow(status, "XAMToolkit_IsValidXUID");
				return result;
			}
		}
	}
}
