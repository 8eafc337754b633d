/*
 * Checks IsDivisibleBy69 on a negative multiple (-138 is -2 times 69), on zero and on 70, and
 * checks that non-numeric text throws FormatException.
 */
using DataProcessing;
using Xunit;

public class TextProcessorTests
{
	[Theory]
	[InlineData("-138", true)]
	[InlineData("0", true)]
	[InlineData("70", false)]
	public void IsDivisibleBy69(string value, bool expected)
	{
		Assert.Equal(expected, TextProcessor.IsDivisibleBy69(value));
	}

	[Fact]
	public void IsDivisibleBy69ThrowsOnNonNumericText()
	{
		Assert.Throws<System.FormatException>(() => TextProcessor.IsDivisibleBy69("abc"));
	}
}
