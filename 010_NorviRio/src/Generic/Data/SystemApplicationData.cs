/*
 * Adapts a SystemApplicationDataWrapper to iSystemApplicationData, returning comments, site name
 * and user name by forwarding each getter to the wrapper passed to the constructor.
 */
using InstrumentViewInterface;

namespace NorviRio.Generic.Data
{
    internal class SystemApplicationData : iSystemApplicationData
    {
        SystemApplicationDataWrapper _data;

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
