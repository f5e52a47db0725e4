// Stand-in for the native back-end DLL: the factory that hands out its service.
namespace CppBllWrapper
{
    public static class CServiceFactory
    {
        public static ITradeServiceClr CreateService()
        {
            throw new System.NotImplementedException();
        }
    }
}
