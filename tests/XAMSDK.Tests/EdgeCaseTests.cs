/*
 * Checks boundary behaviour: calls on a disposed system, an XUID one byte too long, and multipart
 * XStreams read back after seeks from either end, for several data and part sizes, and after
 * disposal. Each multipart test writes known bytes, opens the field again and compares what Read
 * returns with the source.
 */
using System;
using System.IO;
using System.Linq;
using XAMSDK;
using XAMSDK.Types;
using Xunit;

namespace XAMSDK.Tests
{
	public class EdgeCaseTests : StoreTest
	{
		[Fact]
		public void ADisposedSystemIsClosed()
		{
			XSystem s = library.Connect("snia-xam://localhost");

			s.Dispose();

			// Any call on the disposed system fails with INVALID_HANDLE.
			Assert.Equal(Errors.INVALID_HANDLE, Assert.Throws<XAMException>(() => s.CreateXSet()).Status);
		}

		[Fact]
		public void AnXuidOfMoreThanEightyBytesIsRefused()
		{
			// XUID_SZ bytes is the limit, and the constructor refuses one byte more.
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

			// Seeking 2 back from the end of 10 bytes lands at position 8, so the read gives the
			// last two bytes.
			Assert.Equal(8, ms.Seek(-2, SeekOrigin.End));
			Assert.Equal(2, ms.Read(buffer, 0, 2));
			Assert.Equal(new byte[] { 8, 9 }, buffer);
		}

		[Fact]
		public void AMultipartStreamReadsAllAfterSeekingBack()
		{
			byte[] data = Helpers.encoder.GetBytes("abcdefghijklmnopqrstuvwxyz0123");
			XSet xset = system.CreateXSet();
			xset.CreateMultipartXStream("text", Constants.DEFAULT_MIME_TYPE, 3, 30).Write(data, 0, 30);
			Helpers.MultipartXStream ms = xset.OpenMultipartXStream("text");
			byte[] buffer = new byte[30];

			// Reading the last 5 of 30 bytes moves the position to the end before the seek back to
			// the start.
			ms.Seek(-5, SeekOrigin.End);
			Assert.Equal(5, ms.Read(buffer, 0, 5));
			ms.Seek(0, SeekOrigin.Begin);
			int total = 0, read;
			// Each Read fills from offset total, and the loop stops when Read returns 0. All 30
			// bytes must come back even if a single read stops short.
			while ((read = ms.Read(buffer, total, 30 - total)) > 0)
				total += read;

			Assert.Equal(data, buffer.Take(total).ToArray());
		}

		[Fact]
		public void AMultipartStreamShorterThanItsPartsReadsBack()
		{
			XSet xset = system.CreateXSet();
			xset.CreateMultipartXStream("short", Constants.DEFAULT_MIME_TYPE, 4, 2).Write(new byte[] { 7, 9 }, 0, 2);
			Helpers.MultipartXStream ms = xset.OpenMultipartXStream("short");
			byte[] buffer = new byte[4];

			// Asking for 4 bytes returns the 2 that were written.
			Assert.Equal(2, ms.Read(buffer, 0, 4));
			Assert.Equal(new byte[] { 7, 9 }, buffer.Take(2).ToArray());
		}

		[Fact]
		public void AMultipartStreamWithALongLastPartReadsToItsEnd()
		{
			byte[] data = Enumerable.Range(0, 14).Select(i => (byte)i).ToArray();
			XSet xset = system.CreateXSet();
			xset.CreateMultipartXStream("long", Constants.DEFAULT_MIME_TYPE, 5, 14).Write(data, 0, 14);
			Helpers.MultipartXStream ms = xset.OpenMultipartXStream("long");
			byte[] buffer = new byte[14];

			Assert.Equal(6, ms.Seek(6, SeekOrigin.Begin));
			// From position 6 only 14 − 6 = 8 bytes remain, so a request for 14 returns 8.
			Assert.Equal(8, ms.Read(buffer, 0, 14));
			Assert.Equal(data.Skip(6).ToArray(), buffer.Take(8).ToArray());
		}

		[Fact]
		public void DisposingAMultipartStreamClosesItsParts()
		{
			XSet xset = system.CreateXSet();
			xset.MultipartXStreamWrite(new MemoryStream(new byte[4]), "parts", Constants.DEFAULT_MIME_TYPE, 2);
			Helpers.MultipartXStream ms = xset.OpenMultipartXStream("parts");

			ms.Dispose();

			// After Dispose, a read fails with INVALID_HANDLE.
			Assert.Equal(Errors.INVALID_HANDLE, Assert.Throws<XAMException>(() => ms.Read(new byte[4], 0, 4)).Status);
		}
	}
}
