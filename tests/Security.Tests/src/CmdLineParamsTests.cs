/*
 * Checks how CmdLineCommon.Params reads "/name:value" switches and plain "/name" switches from an
 * argument array.
 */
using CmdLineCommon;
using Xunit;

namespace Security.Tests
{
	public class CmdLineParamsTests
	{
		[Fact]
		public void ValueSwitchMatchesNameAndColonCaseInsensitivelyFirstWins()
		{
			Params p = new Params(new[] { "/File:a.txt", "/file:b.txt", "/type:2" });
			Assert.True(p.HasParameter("file"));
			Assert.Equal("a.txt", p.FetchParamValue("FILE"));
			Assert.Equal("2", p.FetchParamValue("type"));
		}

		[Fact]
		public void MissingValueSwitchGivesEmptyValue()
		{
			Params p = new Params(new[] { "/delete", "/period:" });
			Assert.False(p.HasParameter("folder"));
			// An absent switch and one with nothing after its colon both give an empty string;
			// only HasParameter tells them apart.
			Assert.Equal("", p.FetchParamValue("folder"));
			Assert.True(p.HasParameter("period"));
			Assert.Equal("", p.FetchParamValue("period"));
			// "/delete" has no colon, so it is no value switch.
			Assert.False(p.HasParameter("delete"));
		}

		[Fact]
		public void SimpleSwitchMatchesByPrefix()
		{
			Params p = new Params(new[] { "/folder:x", "/verbose" });
			// Simple switches match by prefix, so "v" finds /verbose and a value switch such as
			// /folder:x counts too.
			Assert.True(p.HasSimpleParam("v"));
			Assert.True(p.HasSimpleParam("folder"));
			Assert.False(p.HasSimpleParam("delete"));
			// The result is the switch's position in the argument array, or -1 when none matches.
			Assert.Equal(1, p.SimpleParamIndex("verbose"));
			Assert.Equal(-1, p.SimpleParamIndex("delete"));
		}
	}
}
