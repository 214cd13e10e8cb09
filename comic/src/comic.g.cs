#pragma warning disable 1591


namespace comic
{
    /// <summary>
    /// Application context for the comic application.
    /// </summary>
    public sealed class WebContext : global::System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase
    {
        public WebContext()
        {
        }

        /// <summary>
        /// Gets the current application context for the comic application.
        /// </summary>
        public static new WebContext Current
        {
            get
            {
                return ((WebContext)(global::System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase.Current));
            }
        }
    }
}
