// Stand-in for the native back-end DLL: the factory that hands out its service.
namespace CppBllWrapper
{
    public static class CServiceFactory
    {
        private static readonly object lockHelper = new object();
        private static NativeBll.TradeService service;

        /// <summary>
        /// One service per process: the DataManager and the version check share it.
        /// </summary>
        public static ITradeServiceClr CreateService()
        {
            lock (lockHelper)
            {
                if (service == null)
                {
                    service = new NativeBll.TradeService();
                }
                return service;
            }
        }
    }
}
