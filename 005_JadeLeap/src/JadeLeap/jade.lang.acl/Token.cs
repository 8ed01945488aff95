using System;
namespace jade.lang.acl
{
    /// <summary> Describes the input token stream: a token of the ACL parser,
    /// its kind, its text and where it begins; next is the token after it.
    /// </summary>
    public class Token
    {
      /// <summary> The kind of this token, an index into the parser's "tokenImage" array.</summary>
      public int kind;
      /// <summary> The line and column of the first character of this token.</summary>
      public int beginLine, beginColumn;
      /// <summary> The string image of the token.</summary>
      public System.String image;
      /// <summary> The next token in the input stream, or null.</summary>
      public Token next;
    }
}
