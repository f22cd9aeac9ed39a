/*
 * Wraps a StringBuilder with capacity 512 so native calls can fill it, and implicit conversions
 * let it stand in for string and StringBuilder arguments.
 */
using System.Text;

namespace XAMSDK.Types
{
	public class XString {
		private StringBuilder sb;
		
		public XString(string inString){
			sb = new StringBuilder(inString, Constants.STRING_SZ);
		}
		
		public XString(){
			sb = new StringBuilder(Constants.STRING_SZ);
		}
		
		public static implicit operator XString (string s)
		{
			return new XString(s);
		}
		
		public static implicit operator StringBuilder (XString s){
			return s.sb;
		}
		
		public static implicit operator string (XString s){
			return s.ToString();
		}
		
		public override string ToString(){
			return sb.ToString();
		}
	}
}
