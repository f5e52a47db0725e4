/*
 * Connection-status callback registered through IMarketDataCenter.Subscribe, reporting connects,
 * disconnects and messages as plain strings.
 */
namespace CppBllWrapper.FutureBiz
{
    using System.Runtime.CompilerServices;

    public interface IMarketDataServerStatusNotify
    {
        void OnConnected(string type);
        void OnDisconnected(string reason);
        void PushMsg(string msg);
    }
}
