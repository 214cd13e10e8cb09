/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace book
{
    public class stdctrl
    {
        public stdctrl()
        {
        }
    }

}
