/*
 * Tests the asynchronous commit, open, copy and XStream calls by passing a null callback and
 * reading the results straight from the returned XAsyncObject, whose Completed flag is checked as
 * already true. A shared helper commits an XSet that holds a name field and a five-byte body. One
 * test passes a real callback instead and checks that the handle it receives maps back to the same
 * operation object.
 */
using System;
using System.Threading.Tasks;
using XAMSDK;
using XAMSDK.Types;
using Xunit;

namespace XAMSDK.Tests
{
	public class AsyncTests : StoreTest
	{
		static readonly byte[] Hello = Helpers.encoder.GetBytes("hello");

		XUID CommitOne(string name)
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("name", (XString)name);
			using (XStream s = xset.CreateXStream("body", Constants.TEXT_PLAIN_MIME_TYPE))
				s.Write(Hello, 0, Hello.Length);
			return xset.Commit();
		}

		[Fact]
		public void AnAsynchronousCommitStoresTheXSet()
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("name", (XString)"async");

			// Operation ID 11 comes back as op.ID, and op.XSet is the same wrapper that was
			// committed.
			XAsyncObject op = xset.Commit(11, null);

			Assert.True(op.Completed);
			Assert.Equal(0, op.Status);
			Assert.Equal(11, op.ID);
			Assert.Same(xset, op.XSet);
			Assert.Equal("async", NameOf(system.OpenXSet(op.XUID, Constants.XSET_MODE_READ_ONLY)));
			op.Dispose();
		}

		[Fact]
		public void AnAsynchronousOpenGivesTheXSetOrItsFailure()
		{
			XUID xuid = CommitOne("opened");

			XAsyncObject op = system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY, 1, null);
			XAsyncObject missing = system.OpenXSet(new XUID(new byte[Constants.XUID_SZ]), Constants.XSET_MODE_READ_ONLY, 2, null);

			Assert.Equal("opened", NameOf(op.XSet));
			// A failed open reports its status on the operation, and reading XSet then throws
			// XAMException with that same status.
			Assert.Equal(Errors.XSET_INACCESSIBLE, missing.Status);
			Assert.Equal(Errors.XSET_INACCESSIBLE, Assert.Throws<XAMException>(() => missing.XSet).Status);
			op.XSet.Dispose();
		}

		[Fact]
		public void AnAsynchronousCopyCommitsAsANewXSet()
		{
			XUID xuid = CommitOne("copied");

			XSet copy = system.CopyXSet(xuid, Constants.XSET_MODE_MODIFY, 3, null).XSet;
			XUID copied = copy.Commit();

			Assert.NotEqual((string)xuid, (string)copied);
			Assert.Equal("copied", NameOf(system.OpenXSet(copied, Constants.XSET_MODE_READ_ONLY)));
			copy.Dispose();
		}

		[Fact]
		public void AnAsynchronousStreamOpenReadsTheData()
		{
			XSet xset = system.OpenXSet(CommitOne("streamed"), Constants.XSET_MODE_READ_ONLY);

			XAsyncObject op = xset.OpenXStream("body", Constants.XSTREAM_MODE_READ_ONLY, 4, null);

			using (XStream s = op.Stream)
			{
				byte[] buffer = new byte[8];
				Assert.True(s.CanRead);
				// The buffer holds 8 bytes but the body has only 5, so Read returns 5.
				Assert.Equal(5, s.Read(buffer, 0, buffer.Length));
				Assert.Equal("hello", Helpers.encoder.GetString(buffer, 0, 5));
			}
		}

		[Fact]
		public void AsynchronousWriteReadAndClose()
		{
			XSet xset = system.CreateXSet();
			XStream output = xset.CreateXStream("body", Constants.TEXT_PLAIN_MIME_TYPE);

			XAsyncObject written = output.Write(Hello, 5, null);
			Assert.Equal(5, written.BytesWritten);
			Assert.Same(output, written.Stream);
			// The asynchronous Close marks the wrapper as closed, so the Dispose that follows does
			// not close the native stream again.
			Assert.Equal(0, output.Close(6, null).Status);
			output.Dispose();

			XStream input = xset.OpenXStream("body");
			byte[] buffer = new byte[8];
			XAsyncObject read = input.Read(buffer, 7, null);
			Assert.Equal(5, read.BytesRead);
			Assert.Equal("hello", Helpers.encoder.GetString(buffer, 0, 5));
			// Writing to a stream opened for reading is reported through the operation's Status
			// rather than thrown.
			Assert.Equal(Errors.OPERATION_NOT_ALLOWED, input.Write(Hello, 8, null).Status);
			input.Dispose();
		}

		[Fact]
		public async Task TheCallbackGetsTheOperationsHandle()
		{
			TaskCompletionSource<XAsyncHandle> called = new TaskCompletionSource<XAsyncHandle>();
			XAsyncCallback callback = h => called.TrySetResult(h);
			XSet xset = system.CreateXSet();

			XAsyncObject op = xset.Commit(9, callback);
			// The wait times out after ten seconds, so a callback that never fires fails the test
			// instead of hanging it.
			XAsyncHandle handle = await called.Task.WaitAsync(TimeSpan.FromSeconds(10));

			Assert.Same(op, XAsyncObject.Get(handle));
			// Keeps the delegate reachable until the callback has run, so it is not collected
			// while native code may still call it.
			GC.KeepAlive(callback);
		}
	}
}
