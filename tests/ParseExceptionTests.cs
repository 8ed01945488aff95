/*
 * Checks the message that ParseException builds from the token after the current one, the expected
 * token sequences and the token images, and the escaping done by add_escapes.
 */
using jade.lang.acl;
using Xunit;

public class ParseExceptionTests
{
    private static readonly string eol = System.Environment.NewLine;

    [Fact]
    public void MessageNamesTheTokenFoundWhereAndWhatWasExpected()
    {
        Token current = new Token();
        // The token after current is the one reported, at its own line and column, with its tab
        // shown escaped.
        current.next = new Token { kind = 1, image = "x\ty", beginLine = 3, beginColumn = 7 };
        current.next.next = new Token { kind = 0 };
        string[] images = { "<EOF>", "<WORD>", "\"(\"", "\")\"" };

        string one = new ParseException(current, new[] { new[] { 2 } }, images).getMessage();
        Assert.Equal("Encountered \"x\\ty\" at line 3, column 7." + eol + "Was expecting:" + eol + "    \"(\" ..." + eol + "    ", one);

        // The longest expected sequence has two tokens, so the message shows two tokens starting
        // from the offending one. Only the sequence ending in kind 0 lacks the trailing "...".
        string many = new ParseException(current, new[] { new[] { 2, 1 }, new[] { 3, 0 } }, images).getMessage();
        Assert.Equal("Encountered \"x\\ty <EOF>\" at line 3, column 7." + eol + "Was expecting one of:" + eol
            + "    \"(\" <WORD> ..." + eol + "    \")\" <EOF> " + eol + "    ", many);

        Assert.Equal("plain", new ParseException("plain").getMessage());
    }

    [Fact]
    public void AddEscapesQuotesControlAndNonAsciiCharacters()
    {
        // Each control, quote, backslash and non-ASCII character maps to its escape, and the NUL
        // before z produces nothing.
        Assert.Equal("a\\b\\n\\r\\f\\\"\\'\\\\\\u0001\\u00e9z", new ParseException().add_escapes("a\b\n\r\f\"'\\\u0001\u00e9\0z"));
    }
}
