/*
 * Exercises connecting, authentication, system properties and policies, and then the field API
 * shared by XSets and the library object. Fields of each type are created, overwritten and read
 * back, including a datetime written and read under different cultures. Misuse is expected to
 * throw XAMException with a specific status. Field iteration, field info and XUID parsing are
 * checked as well.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using XAMSDK;
using XAMSDK.Types;
using Xunit;

namespace XAMSDK.Tests
{
	public class SystemTests : StoreTest
	{
		[Fact]
		public void ConnectGivesASystemAndABadXriThrows()
		{
			// A separate library is used so its connections are disposed at the end of this test.
			using (XAMLibrary lib = new XAMLibrary())
			{
				XSystem s = lib.Connect("snia-xam://archive.example");
				Assert.Equal("snia-xam://archive.example", (string)s.Identity);

				// An XRI without the XAM scheme fails with INVALID_XRI.
				XAMException e = Assert.Throws<XAMException>(() => lib.Connect("http://archive.example"));
				Assert.Equal(Errors.INVALID_XRI, e.Status);
				// The message gives the status number, the error token in quotes and the native
				// function in brackets.
				Assert.Equal("XAM Error <1008>: \"" + Constants.INVALID_XRI_TOKEN + "\" [XAMLibrary_Connect]", e.ToString());
				// The scheme prefix alone, with no system after it, is refused as well.
				Assert.Equal(Errors.INVALID_XRI, Assert.Throws<XAMException>(() => lib.Connect(Constants.PROTOCOL)).Status);
			}
		}

		[Fact]
		public void AuthenticateSetsTheIdentityAndExpiration()
		{
			// A fresh connection starts unauthenticated, unlike the fixture's system.
			XSystem s = library.Connect("snia-xam://localhost");
			Assert.False(s.Authenticated);

			s.Authenticate();

			Assert.True(s.Authenticated);
			Assert.Equal("ANONYMOUS", (string)s.Authentication);
			Assert.Equal("ANONYMOUS", (string)s.Authorization);
			Assert.True(s.Expiration > DateTime.Now);
			// A PLAIN request for this user fails with AUTH_FAILED.
			Assert.Equal(Errors.AUTH_FAILED, Assert.Throws<XAMException>(() => s.Authenticate("PLAIN\0user")).Status);
		}

		[Fact]
		public void SystemPropertiesDescribeTheStore()
		{
			Assert.Equal("snia-xam://localhost", (string)system.Identity);
			Assert.Equal("ANONYMOUS", (string)system.SASLDefault);
			// The system clock must be within a minute of the local clock.
			Assert.InRange(system.Time, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
			Assert.True(system.MaxFields > 0);
			Assert.True(system.MaxStreamSize > 0);
			Assert.False(system.Commit);
			Assert.False(system.Continuance);
			Assert.True(system.QueryLevel1);
			Assert.False(system.QueryLevel2);
			Assert.False(system.AutoDelete);
			Assert.False(system.Shred);
		}

		[Fact]
		public void GetPoliciesListsEachKind()
		{
			system.GetPolicies();

			List<XPolicyType> types = new List<XPolicyType>();
			List<XPolicy>.Enumerator e = system.PolicyEnumerator;
			while (e.MoveNext())
				types.Add(e.Current.Type);
			// Policies come back in this fixed order of kinds.
			Assert.Equal(new[] { XPolicyType.Management, XPolicyType.AutoDelete, XPolicyType.Shred,
				XPolicyType.Storage, XPolicyType.RetentionEnabled, XPolicyType.RetentionDuration }, types);

			e = system.PolicyEnumerator;
			e.MoveNext();
			// A policy prints as its name followed by its kind.
			Assert.Equal("Policy .xsystem.management.policy.list.default Type Management", e.Current.ToString());
		}

		[Fact]
		public void FieldsOfEachTypeAreCreatedSetAndRead()
		{
			XSet xset = system.CreateXSet();
			DateTime when = new DateTime(2024, 5, 6, 7, 8, 9);

			xset.CreateField("s", (XString)"one");
			xset.CreateField("t", when);
			xset.CreateField("b", true);
			xset.CreateField("d", 1.5);
			xset.CreateField("l", 42L);
			// SetField replaces each value with one of the same type.
			xset.SetField("s", (XString)"two");
			xset.SetField("t", when.AddDays(1));
			xset.SetField("b", false);
			xset.SetField("d", 2.25);
			xset.SetField("l", -7L);

			XString s = new XString();
			xset.GetField("s", s);
			xset.GetField("t", out DateTime t);
			xset.GetField("b", out bool b);
			xset.GetField("d", out double d);
			xset.GetField("l", out long l);
			Assert.Equal("two", (string)s);
			Assert.Equal(when.AddDays(1), t);
			Assert.False(b);
			Assert.Equal(2.25, d);
			Assert.Equal(-7L, l);
			// A long field is a property, not a stream.
			Assert.True(xset.IsProperty("l"));
			Assert.False(xset.IsStream("l"));

			// A field's binding flag can be turned off after creation.
			xset.SetBinding("l", false);
			Assert.False(xset.GetFieldInfo("l").Binding);
			xset.DeleteField("l");
			Assert.False(xset.ContainsField("l"));
			Assert.True(xset.ContainsField("s"));
		}

		[Fact]
		public void ADatetimeWrittenUnderOneCultureReadsBackUnderAnother()
		{
			XSet xset = system.CreateXSet();
			DateTime when = new DateTime(2024, 5, 6, 7, 8, 9);
			// The current culture is saved so the finally block can restore it for other tests.
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				// The value is written under one culture and read under another. Both the typed
				// read and the field info must give back the same time.
				CultureInfo.CurrentCulture = new CultureInfo("de-DE");
				xset.CreateField("t", when);
				CultureInfo.CurrentCulture = new CultureInfo("en-US");
				xset.GetField("t", out DateTime t);

				Assert.Equal(when, t);
				Assert.Equal(when, xset.GetFieldInfo("t").Value);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void FieldMistakesAreRefused()
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("n", 1L);

			// An empty name fails with INVALID_FIELD_NAME.
			Assert.Equal(Errors.INVALID_FIELD_NAME, Assert.Throws<XAMException>(() => xset.CreateField("", 1L)).Status);
			Assert.Equal(Errors.FIELD_IS_READ_ONLY,
				Assert.Throws<XAMException>(() => xset.SetField(Constants.XSET_TIME_CREATION, DateTime.Now)).Status);
			// A name starting with a dot is refused as read-only, like the system's creation-time
			// field.
			Assert.Equal(Errors.FIELD_IS_READ_ONLY, Assert.Throws<XAMException>(() => xset.CreateField(".mine", 1L)).Status);
			// Creating an existing name gives FIELD_EXISTS, and setting a missing one gives
			// FIELD_NOT_FOUND.
			Assert.Equal(Errors.FIELD_EXISTS, Assert.Throws<XAMException>(() => xset.CreateField("n", 2L)).Status);
			Assert.Equal(Errors.FIELD_NOT_FOUND, Assert.Throws<XAMException>(() => xset.SetField("none", 2L)).Status);
			// Reading or writing a long field as another type fails with INVALID_MIME_TYPE.
			Assert.Equal(Errors.INVALID_MIME_TYPE, Assert.Throws<XAMException>(() => xset.GetField("n", out double d)).Status);
			Assert.Equal(Errors.INVALID_MIME_TYPE, Assert.Throws<XAMException>(() => xset.SetField("n", true)).Status);
			Assert.Equal(Errors.FIELD_IS_READ_ONLY,
				Assert.Throws<XAMException>(() => xset.DeleteField(Constants.XSET_TIME_CREATION)).Status);
		}

		[Fact]
		public void FieldNamesAreIteratedInCreationOrder()
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("a.1", 1L);
			xset.CreateField("b.1", 2L);
			xset.CreateField("a.2", 3L);

			List<string> all = new List<string>();
			foreach (XString name in xset)
				all.Add(name);
			// The creation-time field comes first, followed by the other fields in creation order,
			// not sorted by name.
			Assert.Equal(new[] { Constants.XSET_TIME_CREATION, "a.1", "b.1", "a.2" }, all);

			// The iterator lists only names starting with "a.", and Reset restarts it from the
			// first match.
			XIterator it = xset.CreateXIterator("a.");
			List<string> some = new List<string>();
			while (it.MoveNext())
				some.Add((string)(XString)it.Current);
			it.Reset();
			Assert.True(it.MoveNext());
			Assert.Equal("a.1", (string)(XString)it.Current);
			it.Dispose();
			Assert.Equal(new[] { "a.1", "a.2" }, some);
		}

		[Fact]
		public void FieldInfoDescribesAProperty()
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("name", (XString)"report", false);

			XFieldInfo info = xset.GetFieldInfo("name");

			Assert.Equal(Constants.STRING_MIME_TYPE, (string)info.Type);
			// Length 6 is the character count of "report".
			Assert.Equal(6, info.Length);
			Assert.False(info.Binding);
			Assert.False(info.ReadOnly);
			Assert.Equal("report", info.Value.ToString());
			Assert.Equal("Field name: " + Constants.STRING_MIME_TYPE + " report (6) Binding (False) ReadOnly (False)", info.ToString());
			Assert.True(xset.GetFieldInfo(Constants.XSET_TIME_CREATION).ReadOnly);
			Assert.IsType<DateTime>(xset.GetFieldInfo(Constants.XSET_TIME_CREATION).Value);
		}

		[Fact]
		public void TheLibraryObjectHoldsFields()
		{
			string name = "app." + Unique();
			// Every XAMLibrary uses the same constant handle, so a unique name keeps this field
			// from clashing with one made by another test.
			library.CreateField(name, (XString)"inventory");

			XString value = new XString();
			library.GetField(name, value);
			Assert.Equal("inventory", (string)value);
			// The library object also carries an identity field of its own.
			Assert.True(library.ContainsField(Constants.IDENTITY));
		}

		[Fact]
		public void AnXuidTextThatDoesNotDecodeIsRefused()
		{
			// Text that does not decode as an XUID fails with BAD_XUID_FORMAT.
			Assert.Equal(Errors.BAD_XUID_FORMAT, Assert.Throws<XAMException>(() => new XUID("not an xuid")).Status);
		}
	}
}
