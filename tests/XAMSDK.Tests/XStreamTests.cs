/*
 * Tests how XStreams in an XSet write, read, seek and honour open modes, and how multipart streams
 * split data and rebuild it. Each test gets its XSet from the system inherited from StoreTest,
 * often through WithStream, which writes bytes and closes the stream before returning. ReadAll
 * gathers a stream's bytes into memory. Failures are checked through the Status of the thrown
 * XAMException.
 */
using System;
using System.IO;
using System.Linq;
using XAMSDK;
using XAMSDK.Types;
using Xunit;

namespace XAMSDK.Tests
{
	public class XStreamTests : StoreTest
	{
		static readonly byte[] Hello = { (byte)'h', (byte)'e', (byte)'l', (byte)'l', (byte)'o' };

		/// <summary>
		/// Copies from the current position to the end, so a stream that was already moved yields
		/// only the rest.
		/// </summary>
		static byte[] ReadAll(XStream s)
		{
			MemoryStream m = new MemoryStream();
			s.CopyTo(m);
			return m.ToArray();
		}

		XSet WithStream(string name, byte[] data)
		{
			XSet xset = system.CreateXSet();
			using (XStream s = xset.CreateXStream(name, Constants.TEXT_PLAIN_MIME_TYPE))
				s.Write(data, 0, data.Length);
			return xset;
		}

		[Fact]
		public void WrittenBytesReadBack()
		{
			XSet xset = system.CreateXSet();
			using (XStream s = xset.CreateXStream("body", Constants.TEXT_PLAIN_MIME_TYPE))
			{
				Assert.True(s.CanWrite);
				// Only offset 2, count 2 ("he") is written; the field must then read "hello",
				// which shows offset and count are honoured.
				s.Write(new byte[] { 0, 0, (byte)'h', (byte)'e', 0 }, 2, 2);
				s.Write(new byte[] { (byte)'l', (byte)'l', (byte)'o' }, 0, 3);
			}

			using (XStream s = xset.OpenXStream("body"))
			{
				Assert.True(s.CanRead);
				Assert.Equal(Hello, ReadAll(s));
			}
			// A new open starts at position 0, so the first four bytes are "hell".
			using (BinaryReader reader = new BinaryReader(xset.OpenXStream("body")))
				Assert.Equal(Hello.Take(4).ToArray(), reader.ReadBytes(4));
		}

		[Fact]
		public void AReadStreamSeeks()
		{
			XSet xset = WithStream("body", Hello);
			using (XStream s = xset.OpenXStream("body"))
			{
				Assert.Equal(5, s.Length);
				// Length 5 traced: Begin+1 gives 1, Current+2 gives 3, End-1 gives 4.
				Assert.Equal(1, s.Seek(1, SeekOrigin.Begin));
				Assert.Equal(3, s.Seek(2, SeekOrigin.Current));
				Assert.Equal(3, s.Position);
				Assert.Equal(4, s.Seek(-1, SeekOrigin.End));
				Assert.Equal((int)'o', s.ReadByte());
				// At the end, Read returns 0 instead of throwing.
				Assert.Equal(0, s.Read(new byte[4], 0, 4));
				s.Position = 0;
				Assert.Equal((int)'h', s.ReadByte());
				// End+1 would be position 6, past the length of 5, so the seek is rejected.
				Assert.Equal(Errors.INVALID_PARAM, Assert.Throws<XAMException>(() => s.Seek(1, SeekOrigin.End)).Status);
			}
		}

		[Fact]
		public void ModesAppendTruncateAndRefuse()
		{
			XSet xset = WithStream("body", Hello);
			// Append keeps the five bytes and adds "he", giving "hellohe".
			using (XStream s = xset.OpenXStream("body", Constants.XSTREAM_MODE_WRITEONLY_APPEND))
				s.Write(Hello, 0, 2);
			using (XStream s = xset.OpenXStream("body"))
			{
				Assert.Equal("hellohe", Helpers.encoder.GetString(ReadAll(s)));
				// With no mode given, the stream is for reading only and writes fail.
				Assert.Equal(Errors.OPERATION_NOT_ALLOWED, Assert.Throws<XAMException>(() => s.Write(Hello, 0, 1)).Status);
			}

			// Truncate drops the old content, so writing only Hello[4] leaves "o".
			using (XStream s = xset.OpenXStream("body", Constants.XSTREAM_MODE_WRITEONLY_TRUNCATE))
				s.Write(Hello, 4, 1);
			using (XStream s = xset.OpenXStream("body"))
				Assert.Equal("o", Helpers.encoder.GetString(ReadAll(s)));

			Assert.Equal(Errors.INVALID_XSTREAM_MODE, Assert.Throws<XAMException>(() => xset.OpenXStream("body", "rw")).Status);
			// "prop" holds a number, not a stream, so opening it fails on its MIME type.
			xset.CreateField("prop", 1L);
			Assert.Equal(Errors.INVALID_MIME_TYPE, Assert.Throws<XAMException>(() => xset.OpenXStream("prop")).Status);
			Assert.Equal(Errors.FIELD_NOT_FOUND, Assert.Throws<XAMException>(() => xset.OpenXStream("none")).Status);
		}

		[Fact]
		public void FieldInfoDescribesAStream()
		{
			XSet xset = WithStream("body", Hello);

			XFieldInfo info = xset.GetFieldInfo("body");

			Assert.Equal(Constants.TEXT_PLAIN_MIME_TYPE, (string)info.Type);
			Assert.Equal(5, info.Length);
			Assert.True(info.XStream);
			// A stream field's Value prints its length, not its bytes.
			Assert.Equal("XStream of length 5", info.Value.ToString());
		}

		[Fact]
		public void StreamDataSurvivesCommitAndOpen()
		{
			XUID xuid = WithStream("body", Hello).Commit();

			XSet stored = system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY);

			using (XStream s = stored.OpenXStream("body"))
				Assert.Equal(Hello, ReadAll(s));
			// A read-only XSet refuses to open a stream for writing.
			Assert.Equal(Errors.OPERATION_NOT_ALLOWED,
				Assert.Throws<XAMException>(() => stored.OpenXStream("body", Constants.XSTREAM_MODE_WRITEONLY_APPEND)).Status);
		}

		[Fact]
		public void AMultipartStreamReadsBackWhatWasWritten()
		{
			// i*7 is cast to a byte and wraps, so byte values differ from their positions.
			byte[] data = Enumerable.Range(0, 301).Select(i => (byte)(i * 7)).ToArray();
			XSet xset = system.CreateXSet();

			xset.MultipartXStreamWrite(new MemoryStream(data), "data", Constants.DEFAULT_MIME_TYPE, 3);
			MemoryStream read = new MemoryStream();
			xset.MultipartXStreamRead(read, "data");

			// The 301 bytes are split into three parts, and the part named data.1 holds 100 of
			// them; reading back still returns all 301 in order.
			Assert.Equal(100, xset.GetFieldInfo("data.1").Length);
			Assert.Equal(data, read.ToArray());
		}

		[Fact]
		public void AMultipartStreamReadsAcrossItsParts()
		{
			byte[] data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
			XSet xset = system.CreateXSet();
			xset.MultipartXStreamWrite(new MemoryStream(data), "data", Constants.DEFAULT_MIME_TYPE, 3);

			Helpers.MultipartXStream ms = xset.OpenMultipartXStream("data");
			byte[] buffer = new byte[150];

			Assert.Equal(300, ms.Length);
			Assert.Equal(50, ms.Seek(50, SeekOrigin.Begin));
			Assert.Equal(150, ms.Read(buffer, 0, 150));
			Assert.Equal(data.Skip(50).Take(150).ToArray(), buffer);
			Assert.Equal(120, ms.Seek(120, SeekOrigin.Begin));
			Assert.Equal(30, ms.Read(buffer, 0, 30));
			Assert.Equal(data.Skip(120).Take(30).ToArray(), buffer.Take(30).ToArray());
			// Setting Position moves backward like a Seek from Begin.
			ms.Position = 10;
			Assert.Equal(30, ms.Read(buffer, 0, 30));
			Assert.Equal(data.Skip(10).Take(30).ToArray(), buffer.Take(30).ToArray());
		}
	}
}
