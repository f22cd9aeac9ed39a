using System;
using System.IO;
using System.Linq;
using XAMSDK;
using XAMSDK.Types;
using Xunit;

namespace XAMSDK.Tests
{
	public class SlipTests : StoreTest
	{
		[Fact]
		public void ADisposedSystemIsClosed()
		{
			XSystem s = library.Connect("snia-xam://localhost");

			s.Dispose();

			Assert.Equal(Errors.INVALID_HANDLE, Assert.Throws<XAMException>(() => s.CreateXSet()).Status);
		}

		[Fact]
		public void AnXuidOfMoreThanEightyBytesIsRefused()
		{
			Assert.Equal(Errors.BAD_XUID_FORMAT, Assert.Throws<XAMException>(() => new XUID(new byte[Constants.XUID_SZ + 1])).Status);
		}

		[Fact]
		public void AMultipartStreamSeeksFromItsEnd()
		{
			byte[] data = Enumerable.Range(0, 10).Select(i => (byte)i).ToArray();
			XSet xset = system.CreateXSet();
			xset.MultipartXStreamWrite(new MemoryStream(data), "ten", Constants.DEFAULT_MIME_TYPE, 3);
			Helpers.MultipartXStream ms = xset.OpenMultipartXStream("ten");
			byte[] buffer = new byte[2];

			Assert.Equal(8, ms.Seek(-2, SeekOrigin.End));
			Assert.Equal(2, ms.Read(buffer, 0, 2));
			Assert.Equal(new byte[] { 8, 9 }, buffer);
		}
	}
}
