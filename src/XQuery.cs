/*
 * A query job: an XSet whose fields name the query command and its text. Submit runs it, and
 * Status and Results read what the job wrote on the XSet.
 */
using System;
using System.Collections.Generic;

using XAMSDK.Types;

namespace XAMSDK
{
	public class XQuery : XAMObject
	{
		XSystemHandle system;
		XSet xset;

		internal XQuery(XSystemHandle s, XSet x, XString query, bool binding)
		{
			system    = s;
			xset      = x;
			xamHandle = x.xamHandle;

			CreateField(Constants.JOB_COMMAND, Constants.JOB_QUERY, binding);
			CreateField(Constants.JOB_QUERY_COMMAND, query, binding);
		}

		public void Submit(){
			int status = Imports.XSet_SubmitJob(xset.handle);
			Helpers.CheckAndThrow(status, "XSet_SubmitJob");
		}

		public void Halt(){
			int status = Imports.XSet_HaltJob(xset.handle);
			Helpers.CheckAndThrow(status, "XSet_HaltJob");
		}

		public XString Status
		{
			get {
				XString s = new XString();
				GetField(Constants.JOB_STATUS, s);
				return s;
			}
		}

		/// <summary>
		/// The XUIDs in the results XStream, Constants.XUID_SZ bytes each.
		/// </summary>
		public List<XUID> Results
		{
			get {
				List<XUID> results = new List<XUID>();
				byte[] b = new byte[Constants.XUID_SZ];
				using(XStream s = OpenXStream(Constants.JOB_QUERY_RESULTS)){
					while(s.Read(b, 0, b.Length) == b.Length)
						results.Add(new XUID(b));
				}
				return results;
			}
		}
	}
}
