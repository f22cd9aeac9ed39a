using System;
using XAMSDK;
using XAMSDK.Types;

namespace XAMSDK.Tests
{
	/// <summary>
	/// Each test gets a library and an authenticated system on the stand-in's store, and disposes
	/// them when it ends.
	/// </summary>
	public abstract class StoreTest : IDisposable
	{
		protected readonly XAMLibrary library = new XAMLibrary();
		protected readonly XSystem system;

		protected StoreTest()
		{
			system = library.Connect("snia-xam://localhost");
			system.Authenticate();
		}

		public void Dispose()
		{
			library.Dispose();
		}

		/// <summary>A text that no other test uses, for fields that queries look for.</summary>
		protected static string Unique()
		{
			return Guid.NewGuid().ToString("N");
		}

		/// <summary>The string field "name" of an XSet.</summary>
		protected static string NameOf(XSet xset)
		{
			XString name = new XString();
			xset.GetField("name", name);
			return name;
		}
	}
}
