/*
 * Declares an empty class RRActive whose constructor does nothing.
 */
namespace TagReaderKeyboard
{
	public class RRActive
	{
		public RRActive()
		{
		}
	}

}
