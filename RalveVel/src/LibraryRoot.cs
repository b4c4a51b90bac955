/*
 * Declares an empty public class whose constructor does nothing.
 */
namespace RalveVel
{
	public class LibraryRoot
	{
		public LibraryRoot()
		{
		}
	}
}
