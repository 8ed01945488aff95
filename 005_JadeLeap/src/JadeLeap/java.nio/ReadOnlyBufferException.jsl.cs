/*
 * An UnsupportedOperationException subtype with a no-argument constructor; MemberwiseClone runs
 * ObjectImpl.clone before returning the copy.
 */
namespace java.nio
{
	public class ReadOnlyBufferException : java.lang.UnsupportedOperationException
	{
		public ReadOnlyBufferException()
		{
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public override object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
