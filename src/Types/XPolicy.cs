/*
 * Pairs a policy name with its policy type, both fixed at construction, and ToString formats them
 * as "Policy name Type type".
 */
using System;

namespace XAMSDK.Types {
	public class XPolicy {
		
		XPolicyType type;
		XString name     = new XString();

		internal XPolicy (XString n, XPolicyType t){
			name = n;
			type = t;
		}

		public override string ToString(){
			return "Policy " + Name + " Type " + type;
		}

		public XString Name{
			get{
				return name;
			}
		}

		public XPolicyType Type{
			get{
				return type;
			}
		}
	}
}
