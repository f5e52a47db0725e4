/*
 * Wraps a native IAuthentication pointer for managed callers; the constructor only stores it.
 */
using TradePeak;
namespace CppBllWrapper
{
	public class CAuthenticationWrapper : IAuthenticationClr
	{
		unsafe IAuthentication* m_pAuth;

		public unsafe CAuthenticationWrapper(IAuthentication* pAuth)
		{
			m_pAuth = pAuth;
		}		
	}
}
