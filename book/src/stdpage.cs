/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace book
{
    public class stdpage
    {
        public stdpage()
        {
        }
    }
}
