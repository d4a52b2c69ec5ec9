/*
 * Checks that TrimSpace turns null or empty into "" and strips outer spaces and tabs, and that
 * ReplaceUnsafeChars writes &, ' and " as XML entities.
 */
using Xunit;

public class UtilStringsTests
{
	[Fact]
	public void TrimsAndEscapes()
	{
		Assert.Equal("", UtilStrings.TrimSpace(null));
		Assert.Equal("", UtilStrings.TrimSpace(""));
		Assert.Equal("a b", UtilStrings.TrimSpace("  a b \t"));
		Assert.Equal("Tom &amp; &apos;Jerry&apos; say &quot;hi&quot;", UtilStrings.ReplaceUnsafeChars("Tom & 'Jerry' say \"hi\""));
	}
}
