/*
 * Carries a result code and message; a new instance starts with errCode 0 and errMsg null.
 */
namespace CppBllWrapper
{
    public class RspResult
    {
        public int errCode;
        public string errMsg;

        public RspResult()
        {
            errCode = 0;
        }
    }
}
