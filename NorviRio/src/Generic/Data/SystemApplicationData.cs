/*
 * Exposes a record's comments, site name and user name by passing each request to the wrapper
 * given at construction.
 */
namespace NorviRio.Generic.Data
{
    internal class SystemApplicationData : InstrumentViewInterface.iSystemApplicationData
    {
        SystemApplicationDataWrapper _data;

        public SystemApplicationData(SystemApplicationDataWrapper data)
        {
            // The wrapper is stored without a null check, so a null here makes every getter throw.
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
