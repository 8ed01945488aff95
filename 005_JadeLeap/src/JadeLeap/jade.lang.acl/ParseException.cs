using System;
namespace jade.lang.acl
{
    /// <summary> This exception is thrown when parse errors are encountered.
    /// You can explicitly create objects of this exception type by
    /// calling the method generateParseException in the generated
    /// parser.
    ///
    /// You can modify this class to customize your error reporting
    /// mechanisms so long as you retain the public fields.
    /// </summary>
    public class ParseException:java.lang.Exception
    {
      [com.ms.vjsharp.cor.JavaFlags(4)]
      public bool specialConstructor;
      /// <summary> The last token that was consumed successfully before the
      /// parse error; its successors are the offending tokens.
      /// </summary>
      public Token currentToken;
      /// <summary> Each entry in this array is an array of integers.  Each array
      /// of integers represents a sequence of tokens (by their ordinal
      /// values) that is expected at this point of the parse.
      /// </summary>
      public int[][] expectedTokenSequences;
      /// <summary> This is a reference to the "tokenImage" array of the generated
      /// parser within which the parse error occurred.  This array is
      /// defined in the generated ...Constants interface.
      /// </summary>
      public System.String[] tokenImage;
      /// <summary> The end of line string for this machine.</summary>
      [com.ms.vjsharp.cor.JavaFlags(4)]
      public System.String eol;

      /// <summary> This constructor is used by the method "generateParseException"
      /// in the generated parser.  Calling this constructor generates
      /// a new object of this type with the fields "currentToken",
      /// "expectedTokenSequences", and "tokenImage" set.  The boolean
      /// flag "specialConstructor" is also set to true to indicate that
      /// this constructor was used to create this object.
      /// This constructor calls its super class with the empty string
      /// to force the "toString" method of parent class "Throwable" to
      /// print the error message in the form:
      ///     ParseException: <result of getMessage>
      /// </summary>
      public ParseException(Token currentTokenVal, int[][] expectedTokenSequencesVal, System.String[] tokenImageVal)
        : base("")
      {
        // Uses the platform line separator, or "\n" when the property is unset.
        eol = java.lang.System.getProperty("line.separator", "\n");
        specialConstructor = true;
        currentToken = currentTokenVal;
        expectedTokenSequences = expectedTokenSequencesVal;
        tokenImage = tokenImageVal;
      }

      /// <summary> The following constructors are for use by you for whatever
      /// purpose you can think of.  Constructing the exception in this
      /// manner makes the exception behave in the normal way - i.e., as
      /// documented in the class "Throwable".  The fields "errorToken",
      /// "expectedTokenSequences", and "tokenImage" do not contain
      /// relevant information.  The JavaCC generated code does not use
      /// these constructors.
      /// </summary>
      public ParseException():base()
      {
        eol = java.lang.System.getProperty("line.separator", "\n");
        specialConstructor = false;
      }

      public ParseException(System.String message):base(message)
      {
        eol = java.lang.System.getProperty("line.separator", "\n");
        specialConstructor = false;
      }

      /// <summary> This method has the standard behavior when this object has been
      /// created using the standard constructors.  Otherwise, it uses
      /// "currentToken" and "expectedTokenSequences" to generate a parse
      /// error message and returns it.  If this object has been created
      /// due to a parse error, and you do not catch it (it gets thrown
      /// from the parser) the correct error message
      /// gets displayed.
      /// </summary>
      public override String getMessage()
      {
        if (!specialConstructor)
          return base.getMessage();
        System.String expected = "";
        int maxSize = 0;
        // Builds the "expected" text: one line per sequence, with token images separated by spaces
        // and each line followed by four spaces of indent.
        for (int i = 0; i < expectedTokenSequences.Length; i++)
        {
          // maxSize is the length of the longest expected sequence. That many tokens after
          // currentToken are echoed below.
          if (maxSize < expectedTokenSequences[i].Length)
            maxSize = expectedTokenSequences[i].Length;
          for (int j = 0; j < expectedTokenSequences[i].Length; j++)
            expected = new java.lang.StringBuffer().append(expected).append(tokenImage[expectedTokenSequences[i][j]]).append(" ").ToString();
          // A sequence whose last token is not kind 0 may continue, so "..." is appended after it.
          if (expectedTokenSequences[i][expectedTokenSequences[i].Length - 1] != 0)
            expected = new java.lang.StringBuffer().append(expected).append("...").ToString();
          expected = new java.lang.StringBuffer().append(expected).append(eol).append("    ").ToString();
        }
        System.String retval = "Encountered " + "\"";
        // Echoing starts at currentToken.next, the first token that was not consumed.
        Token tok = currentToken.next;
        for (int i = 0; i < maxSize; i++)
        {
          if (i != 0)
            retval = new java.lang.StringBuffer().append(retval).append(" ").ToString();
          // Kind 0 ends the echo and is printed using tokenImage[0].
          if (tok.kind == 0)
          {
            retval = new java.lang.StringBuffer().append(retval).append(tokenImage[0]).ToString();
            break;
          }
          retval = new java.lang.StringBuffer().append(retval).append(add_escapes(tok.image)).ToString();
          tok = tok.next;
        }
        // The reported position is that of the first unconsumed token.
        retval = new java.lang.StringBuffer().append(retval).append("\" at line ").append(currentToken.next.beginLine).append(", column ").append(currentToken.next.beginColumn).ToString();
        retval = new java.lang.StringBuffer().append(retval).append(".").append(eol).ToString();
        // Singular wording when only one sequence was expected.
        if (expectedTokenSequences.Length == 1)
          retval = new java.lang.StringBuffer().append(retval).append("Was expecting:").append(eol).append("    ").ToString();
        else
          retval = new java.lang.StringBuffer().append(retval).append("Was expecting one of:").append(eol).append("    ").ToString();
        retval = new java.lang.StringBuffer().append(retval).append(expected).ToString();
        return retval;
      }

      /// <summary> Used to convert raw characters to their escaped version
      /// when these raw version cannot be used as part of an ASCII
      /// string literal.
      /// </summary>
      [com.ms.vjsharp.cor.JavaFlags(4)]
      public virtual System.String add_escapes(System.String str)
      {
        java.lang.StringBuffer retval = new java.lang.StringBuffer();
        char ch;
        for (int i = 0; i < com.ms.vjsharp.lang.StringImpl.length(str); i++)
        {
          switch (com.ms.vjsharp.lang.StringImpl.charAt(str, i))
          {
            // NUL characters are dropped rather than escaped.
            case '\0':
              continue;

            case '\b':
              retval.append("\\b");
              continue;

            case '\t':
              retval.append("\\t");
              continue;

            case '\n':
              retval.append("\\n");
              continue;

            case '\f':
              retval.append("\\f");
              continue;

            case '\r':
              retval.append("\\r");
              continue;

            case '\"':
              retval.append("\\\"");
              continue;

            case '\'':
              retval.append("\\\'");
              continue;

            case '\\':
              retval.append("\\\\");
              continue;

            default:
              if ((ch = com.ms.vjsharp.lang.StringImpl.charAt(str, i)) < ' ' || ch > '~')
              {
                System.String s = new java.lang.StringBuffer().append("0000").append(java.lang.Integer.toString(ch, 16)).ToString();
                retval.append(new java.lang.StringBuffer().append("\\u").append(com.ms.vjsharp.lang.StringImpl.substring(s, com.ms.vjsharp.lang.StringImpl.length(s) - 4, com.ms.vjsharp.lang.StringImpl.length(s))).ToString());
              }
              else
                retval.append(ch);
              continue;
          }
        }
        return retval.ToString();
      }
    }
}
