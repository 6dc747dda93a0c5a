namespace InstrumentViewInterface
{
    /// <summary>
    /// Gives read-only user and site text. Despite the wording of its summary, GetSiteName returns
    /// a name string.
    /// </summary>
    public interface iSystemApplicationData
    {
        /// <summary>
        /// Gets the user name.
        /// </summary>
        /// <returns></returns>
        string GetUserName();

        /// <summary>
        /// Gets the site ID.
        /// </summary>
        /// <returns></returns>
        string GetSiteName();

        /// <summary>
        /// Gets the comments stored in the database.
        /// </summary>
        /// <returns></returns>
        string GetComments();
    }
}
