/*
 * Stores a file in a XAM system and reads it back: connects and authenticates, commits an XSet
 * that holds the file's name, length and bytes, opens it, queries for it, holds and releases it,
 * and deletes it, printing each step.
 *
 * Usage: example FILE [XRI]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using XAMSDK;
using XAMSDK.Types;

namespace XAMSDK.Example
{
	class Program
	{
		static int Main(string[] args)
		{
			// Without a file argument the program prints usage to standard error and exits with
			// status 1. The XRI argument is optional.
			if(args.Length < 1){
				Console.Error.WriteLine("usage: example FILE [" + Constants.PROTOCOL + "...]");
				return 1;
			}
			// With no second argument the program connects to the local host under the protocol
			// prefix.
			string xri = args.Length > 1 ? args[1] : Constants.PROTOCOL + "localhost";
			try{
				// The whole file is read into memory so its bytes can be written to the XStream
				// and later compared with what is read back. A missing or unreadable file goes to
				// the IOException handler.
				byte[] data = File.ReadAllBytes(args[0]);
				string name = Path.GetFileName(args[0]);
				// Everything made from the library sits inside this using, so the library is
				// disposed even when a XAM call throws.
				using(XAMLibrary library = new XAMLibrary()){
					XSystem system = library.Connect(xri);
					Console.WriteLine("Connected to " + system.Identity);
					system.Authenticate();
					Console.WriteLine("Authenticated as " + system.Authentication);
					Console.WriteLine("System time: " + system.Time);
					system.GetPolicies();
					List<XPolicy>.Enumerator policies = system.PolicyEnumerator;
					while(policies.MoveNext())
						Console.WriteLine(policies.Current);

					XSet xset = system.CreateXSet();
					xset.CreateField("file.name", (XString)name);
					xset.CreateField("file.length", (long)data.Length);
					xset.CreateField("file.stored", DateTime.Now);
					xset.CreateField("file.empty", data.Length == 0);
					// Dividing by 1024.0 keeps the fraction, so a 1536-byte file stores 1.5.
					xset.CreateField("file.kilobytes", data.Length / 1024.0);
					// The using closes the XStream before Commit runs.
					using(XStream s = xset.CreateXStream("file.data", Constants.DEFAULT_MIME_TYPE))
						s.Write(data, 0, data.Length);
					XUID xuid = xset.Commit();
					Console.WriteLine("Committed XSet " + (string)xuid);

					XSet stored = system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY);
					foreach(XString field in stored)
						Console.WriteLine(stored.GetFieldInfo(new XString((string)field)));
					MemoryStream back = new MemoryStream();
					using(XStream s = stored.OpenXStream("file.data"))
						s.CopyTo(back);
					Console.WriteLine("XStream matches the file: " + back.ToArray().SequenceEqual(data));

					// The query matches on length only, so any other stored XSet with the same
					// byte count is listed too.
					XQuery query = system.CreateXQuery("select \".xset.xuid\" where \"file.length\" = " + (long)data.Length);
					query.Submit();
					Console.WriteLine("Query " + query.Status + ", found:");
					foreach(XUID found in query.Results)
						Console.WriteLine("  " + (string)found);

					// The hold and the release use the same hold ID, and XSetRetained reports true
					// between them.
					system.HoldXSet(xuid, "example");
					Console.WriteLine("Retained after hold: " + system.XSetRetained(xuid));
					system.ReleaseXSet(xuid, "example");
					Console.WriteLine("Retained after release: " + system.XSetRetained(xuid));
					system.DeleteXSet(xuid);
					Console.WriteLine("Deleted " + (string)xuid);
				}
				Console.WriteLine("Disposed the library and its system");
				return 0;
			}catch(XAMException e){
				// The exception text carries the status number, the error token and the name of
				// the native function that failed.
				Console.Error.WriteLine(e.ToString());
				return 1;
			}catch(IOException e){
				Console.Error.WriteLine(e.Message);
				return 1;
			}
		}
	}
}
