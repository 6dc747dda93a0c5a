/*
 * Passes the comments, site name and user name through from the wrapped system application data,
 * with no caching.
 */
namespace CallistoLib.Generic.Data
{
    using InstrumentViewInterface;

    internal class SystemApplicationData : iSystemApplicationData
    {
        private SystemApplicationDataWrapper _data;

        public SystemApplicationData(SystemApplicationDataWrapper data)
        {
            _data = data;
        }

        public string GetComments()
        {
            return _data.GetComments();
        }

        public string GetSiteName()
        {
            return _data.GetSiteName();
        }

        public string GetUserName()
        {
            return _data.GetUserName();
        }
    }
}
