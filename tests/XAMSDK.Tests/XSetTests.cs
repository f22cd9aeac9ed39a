/*
 * Covers the life of an XSet: commit and reopen, XUID fields, open modes, how binding and
 * non-binding changes affect the XUID, copies, deletion, holds, access checks and abandoning the
 * system. Each test commits its own XSets through the fixture's authenticated system and reopens
 * them by XUID to check what was stored.
 */
using System;
using XAMSDK;
using XAMSDK.Types;
using Xunit;

namespace XAMSDK.Tests
{
	public class XSetTests : StoreTest
	{
		/// <summary>
		/// The caller chooses whether the name field is binding.
		/// </summary>
		XUID CommitOne(string name, bool binding)
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("name", (XString)name, binding);
			return xset.Commit();
		}

		[Fact]
		public void CommitStoresTheFieldsUnderAValidXuid()
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("name", (XString)"ledger");
			xset.CreateField("pages", 12L, false);
			XUID xuid = xset.Commit();

			// A commit returns a valid XUID, and the stored XSet holds that XUID in its own
			// XSET_XUID field.
			Assert.True(xuid.IsValid);
			XSet stored = system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY);
			Assert.Equal("ledger", NameOf(stored));
			stored.GetField("pages", out long pages);
			Assert.Equal(12L, pages);
			XUID own = new XUID();
			stored.GetField(Constants.XSET_XUID, own);
			Assert.Equal((string)xuid, (string)own);
		}

		[Fact]
		public void AnXuidFieldAndTheXuidsTextNameTheStoredXSet()
		{
			XUID first = CommitOne("first", true);
			XUID second = CommitOne("second", true);
			XSet xset = system.CreateXSet();
			xset.CreateField("ref", first);
			// SetField replaces the first XUID with the second.
			xset.SetField("ref", second);

			XUID read = new XUID();
			xset.GetField("ref", read);
			// The XUID read from the field survives a trip through its text form.
			XUID parsed = new XUID((string)read);

			Assert.True(parsed.IsValid);
			// The field info's text includes the XUID's text.
			Assert.Contains((string)second, xset.GetFieldInfo("ref").ToString());
			Assert.Equal("second", NameOf(system.OpenXSet(parsed, Constants.XSET_MODE_READ_ONLY)));
		}

		[Fact]
		public void ModesLimitWhatAnOpenedXSetMayChange()
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("name", (XString)"a");
			xset.CreateField("note", (XString)"b", false);
			XUID xuid = xset.Commit();

			XSet readOnly = system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY);
			// A read-only XSet refuses both changing a field and committing.
			Assert.Equal(Errors.OPERATION_NOT_ALLOWED, Assert.Throws<XAMException>(() => readOnly.SetField("note", (XString)"c")).Status);
			Assert.Equal(Errors.OPERATION_NOT_ALLOWED, Assert.Throws<XAMException>(() => readOnly.Commit()).Status);

			XSet restricted = system.OpenXSet(xuid, Constants.XSET_MODE_RESTRICTED);
			// Restricted mode lets a non-binding field change, but refuses changes to a binding
			// field and to any binding flag.
			restricted.SetField("note", (XString)"c");
			Assert.Equal(Errors.OPERATION_NOT_ALLOWED, Assert.Throws<XAMException>(() => restricted.SetField("name", (XString)"c")).Status);
			Assert.Equal(Errors.OPERATION_NOT_ALLOWED, Assert.Throws<XAMException>(() => restricted.SetBinding("note", true)).Status);

			// A mode string the system does not know gives INVALID_XSET_MODE.
			Assert.Equal(Errors.INVALID_XSET_MODE, Assert.Throws<XAMException>(() => system.OpenXSet(xuid, "writable")).Status);
		}

		[Fact]
		public void OnlyABindingChangeGivesANewXuid()
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("name", (XString)"v1");
			xset.CreateField("note", (XString)"n1", false);
			XUID xuid = xset.Commit();

			XSet open = system.OpenXSet(xuid, Constants.XSET_MODE_MODIFY);
			open.SetField("note", (XString)"n2");
			// Changing only a non-binding field commits under the same XUID.
			Assert.Equal((string)xuid, (string)open.Commit());

			open.SetField("name", (XString)"v2");
			// Changing the binding name gives a new XUID. The old XUID keeps "v1" together with
			// the note "n2" from the first commit.
			XUID changed = open.Commit();

			Assert.NotEqual((string)xuid, (string)changed);
			Assert.Equal("v1", NameOf(system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY)));
			Assert.Equal("v2", NameOf(system.OpenXSet(changed, Constants.XSET_MODE_READ_ONLY)));
			XString note = new XString();
			system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY).GetField("note", note);
			Assert.Equal("n2", (string)note);
		}

		[Fact]
		public void ACopyCommitsAsANewXSet()
		{
			// The name field is non-binding here, yet the copy still commits under a new XUID.
			XUID xuid = CommitOne("original", false);

			XSet copy = system.CopyXSet(xuid, Constants.XSET_MODE_MODIFY);
			copy.SetField("name", (XString)"copy");
			XUID copied = copy.Commit();

			Assert.NotEqual((string)xuid, (string)copied);
			Assert.Equal("original", NameOf(system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY)));
			Assert.Equal("copy", NameOf(system.OpenXSet(copied, Constants.XSET_MODE_READ_ONLY)));
		}

		[Fact]
		public void ADeletedXSetIsInaccessible()
		{
			XUID xuid = CommitOne("gone", true);
			// The hold does not stop DeleteXSet in this test.
			system.HoldXSet(xuid, "legal");

			system.DeleteXSet(xuid);

			Assert.Equal(Errors.XSET_INACCESSIBLE,
				Assert.Throws<XAMException>(() => system.OpenXSet(xuid, Constants.XSET_MODE_READ_ONLY)).Status);
			// Once the XSet is deleted, both opening it and deleting it again fail with
			// XSET_INACCESSIBLE.
			Assert.Equal(Errors.XSET_INACCESSIBLE, Assert.Throws<XAMException>(() => system.DeleteXSet(xuid)).Status);
		}

		[Fact]
		public void HoldsRetainAnXSetUntilReleased()
		{
			XUID xuid = CommitOne("held", true);
			Assert.False(system.XSetRetained(xuid));

			system.HoldXSet(xuid, "audit");
			// The XSet stays retained while any hold remains, so releasing "audit" leaves "legal"
			// in force.
			system.HoldXSet(xuid, "legal");
			Assert.True(system.XSetRetained(xuid));
			system.ReleaseXSet(xuid, "audit");
			Assert.True(system.XSetRetained(xuid));
			system.ReleaseXSet(xuid, "legal");
			Assert.False(system.XSetRetained(xuid));

			// Releasing a hold ID that is no longer held, or holding with an empty ID, fails with
			// XSET_INVALID_HOLD_ID.
			Assert.Equal(Errors.XSET_INVALID_HOLD_ID, Assert.Throws<XAMException>(() => system.ReleaseXSet(xuid, "audit")).Status);
			Assert.Equal(Errors.XSET_INVALID_HOLD_ID, Assert.Throws<XAMException>(() => system.HoldXSet(xuid, "")).Status);
		}

		[Fact]
		public void AccessIsKnownForStoredXSetsOnly()
		{
			XUID xuid = CommitOne("accessed", true);
			// Two seconds of slack allow for the time between the commit and the check.
			DateTime before = DateTime.Now.AddSeconds(-2);

			Assert.True(system.XSetAccessible(xuid, Constants.XSET_ACCESS_READ_OK));
			Assert.InRange(system.XSetAccessTime(xuid), before, DateTime.Now.AddSeconds(1));

			XUID unknown = new XUID(new byte[Constants.XUID_SZ]);
			// For an XUID the system does not hold, XSetAccessible answers false while
			// XSetAccessTime throws XSET_INACCESSIBLE.
			Assert.False(system.XSetAccessible(unknown, Constants.XSET_ACCESS_READ_OK));
			Assert.Equal(Errors.XSET_INACCESSIBLE, Assert.Throws<XAMException>(() => system.XSetAccessTime(unknown)).Status);
		}

		[Fact]
		public void AnAbandonedSystemRefusesLaterCalls()
		{
			XSystem s = library.Connect("snia-xam://localhost");
			XSet xset = s.CreateXSet();

			// After Abandon the system refuses new calls, and so does an XSet created from it
			// beforehand.
			s.Abandon();

			Assert.Equal(Errors.XSYSTEM_ABANDONED, Assert.Throws<XAMException>(() => s.CreateXSet()).Status);
			Assert.Equal(Errors.XSYSTEM_ABANDONED, Assert.Throws<XAMException>(() => xset.Commit()).Status);
			s.Dispose();
		}
	}
}
