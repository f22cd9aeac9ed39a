/*
 * Carries a failed status code, the native error token for that status and a caller message, and
 * formats them as one line.
 */
using System;
using System.Text;

namespace XAMSDK
{
	public class XAMException : Exception
	{
		int status         = 0;
		string errorToken  = null;
		string userMessage = null;

		internal XAMException(Types.XAMHandle inHandle, int inStatus, string inUserMessage){
			status      = inStatus;
			userMessage = inUserMessage;

			// Grab the error token.
			StringBuilder ret = new StringBuilder(Constants.STRING_SZ);
			// The token is read into a 512-character buffer and stays null when the lookup returns
			// false.
			if(Imports.XAM_GetErrorToken(inHandle, inStatus, ret)){
				errorToken = ret.ToString();
			}
		}
		
		public XAMException(int inStatus, string inUserMessage)
			:this(Constants.XAM_LIBRARY_HANDLE, inStatus, inUserMessage){
		}

		/// <summary>
		/// For example, status 5, token x and message m give: XAM Error &lt;5&gt;: "x" [m]
		/// </summary>
		public override string ToString(){
			string err = "XAM Error <" + Status + ">";
			if(null != ErrorToken)
			{
				err = err + ": \"" + ErrorToken + "\"";
			}
			if(null != UserMessage)
			{	
				err = err + " [" + UserMessage + "]";
			}
			return err;
		}
		
		public int Status{
			get {
				return status;
			}
		}

		public string ErrorToken{
			get{
				return errorToken;
			}
		}
		
		public string UserMessage{
			get{
				return userMessage;
			}
		}
	}
}
