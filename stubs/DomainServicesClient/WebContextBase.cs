// Stand-in for WebContextBase of the browser plug-in runtime's client framework, which no registry serves:
// only the members that comic/src/comic.g.cs calls.
namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        // A new context becomes the application's current one.
        protected WebContextBase()
        {
            Current = this;
        }

        public static WebContextBase Current { get; private set; }
    }
}
