/*
 * Model trading states; the two k-prefixed states follow Unknown at values six and seven.
 */
namespace CppBllWrapper
{
    public enum ModelTradingStatus
    {
        Unstarted,
        Running,
        Stopped,
        Cancelled,
        Paused,
        Unknown,
        kModelTradingOpening,
        kModelTradingTracking
    }
}
