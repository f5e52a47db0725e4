using System;
using SELREREX.Utility.Log;

namespace SELREREX.Utility.Common
{
    /// <summary>
    /// An error of the client. Creating one writes the inner exception to the log, so callers
    /// that only record an error write "new ClientException(ex);" without throwing it.
    /// </summary>
    public class ClientException : Exception
    {
        public ClientException(Exception innerException)
            : base(innerException?.Message, innerException)
        {
            Logger.Error("客户端异常:", innerException);
        }
    }
}
