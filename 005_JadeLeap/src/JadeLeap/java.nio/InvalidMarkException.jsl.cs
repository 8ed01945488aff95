/*
 * An IllegalStateException subtype with a no-argument constructor; MemberwiseClone runs
 * ObjectImpl.clone before copying.
 */
namespace java.nio
{
	public class InvalidMarkException : java.lang.IllegalStateException
	{
		public InvalidMarkException()
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
