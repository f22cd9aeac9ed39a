/*
 * Runs queries against XSets committed with a unique tag and a numeric size, so XSets from other
 * tests cannot match. Each test builds an XQuery, submits it and compares Status and the returned
 * XUIDs, sorted as text because result order is not checked. Malformed texts, and Halt before
 * Submit, are expected to throw.
 */
using System;
using System.Linq;
using XAMSDK;
using XAMSDK.Types;
using Xunit;

namespace XAMSDK.Tests
{
	public class QueryTests : StoreTest
	{
		string CommitOne(string tag, long size)
		{
			XSet xset = system.CreateXSet();
			xset.CreateField("tag", (XString)tag);
			xset.CreateField("size", size);
			return xset.Commit();
		}

		static string[] Sorted(System.Collections.Generic.IEnumerable<string> xuids)
		{
			return xuids.OrderBy(x => x).ToArray();
		}

		[Fact]
		public void AQueryFindsTheXSetsThatMatch()
		{
			string tag = Unique();
			string[] expected = Sorted(new[] { CommitOne(tag, 1), CommitOne(tag, 2) });
			// This XSet carries another tag and must be left out of the results.
			CommitOne(Unique(), 3);

			XQuery query = system.CreateXQuery("select \".xset.xuid\" where \"tag\" = '" + tag + "'");
			query.Submit();

			Assert.Equal(Constants.JOB_STATUS_COMPLETE, (string)query.Status);
			Assert.Equal(expected, Sorted(query.Results.Select(x => (string)x)));
		}

		[Fact]
		public void ConditionsJoinedWithAndCompareNumbersAsNumbers()
		{
			string tag = Unique();
			CommitOne(tag, 9);
			string big = CommitOne(tag, 10);
			string bigger = CommitOne(tag, 100);

			// Keywords in mixed case are accepted. Size 9 fails >= 10, while 10 and 100 pass both
			// size conditions.
			XQuery query = system.CreateXQuery("SELECT \".xset.xuid\" WHERE \"tag\" = '" + tag + "' AND \"size\" >= 10 and \"size\" <> 99");
			query.Submit();

			Assert.Equal(Sorted(new[] { big, bigger }), Sorted(query.Results.Select(x => (string)x)));
		}

		[Theory]
		[InlineData("select \".xset.xuid\" where")]
		[InlineData("select \".xset.xuid\" where \"size\" ~ 1")]
		[InlineData("select \".xset.xuid\" where \"tag\" = 'open")]
		[InlineData("select \"tag\"")]
		[InlineData("delete everything")]
		public void AMalformedQueryIsRefused(string text)
		{
			XQuery query = system.CreateXQuery(text);

			// Each of these texts fails at Submit, not at CreateXQuery, with
			// JOB_INVALID_CMD_SYNTAX.
			Assert.Equal(Errors.JOB_INVALID_CMD_SYNTAX, Assert.Throws<XAMException>(() => query.Submit()).Status);
		}

		[Fact]
		public void HaltStopsASubmittedQuery()
		{
			XQuery query = system.CreateXQuery("select \".xset.xuid\" where \"tag\" = '" + Unique() + "'");
			// Halt on a query that has not been submitted fails with NOT_A_JOB.
			Assert.Equal(Errors.NOT_A_JOB, Assert.Throws<XAMException>(() => query.Halt()).Status);
			query.Submit();

			query.Halt();

			Assert.Equal(Constants.JOB_STATUS_HALTED, (string)query.Status);
			// A halted query reports HALTED and yields no XUIDs.
			Assert.Empty(query.Results);
		}
	}
}
