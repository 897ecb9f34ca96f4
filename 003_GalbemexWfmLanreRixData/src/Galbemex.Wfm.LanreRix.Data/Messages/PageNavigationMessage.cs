namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When send, a page has been navigated to.
    /// </summary>
    public sealed class PageNavigationMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="typeName">Name of the view type.</param>
        /// <param name="typeFullName">The full name of the view type.</param>
        /// <param name="viewName">The formal name of the view.</param>
        public PageNavigationMessage(string typeName,
                                     string typeFullName,
                                     string viewName)
        {
            TypeName = typeName;
            TypeFullName = typeFullName;
            ViewName = viewName;
        }

        /// <summary>
        /// Gets the type name.
        /// </summary>
        public string TypeName { get; }

        /// <summary>
        /// Gets the type full name.
        /// </summary>
        public string TypeFullName { get; }

        /// <summary>
        /// Gets the formal view name.
        /// </summary>
        public string ViewName { get; }
    }
}
