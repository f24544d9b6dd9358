/*
 * Declares an empty public class in the DralaVel namespace.
 */
namespace DralaVel
{
    public class LibraryStub
    {
    }
}
