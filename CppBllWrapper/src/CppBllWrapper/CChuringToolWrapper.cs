/*
 * Internal wrapper that keeps the native IChuringTool pointer given at construction and adds no
 * other members.
 */
using TradePeak.FutureBiz;
namespace CppBllWrapper
{
	internal class CChuringToolWrapper : IChuringToolClr
	{
		unsafe IChuringTool* m_pChuringTool;

		public unsafe CChuringToolWrapper(IChuringTool* pChuringTool)
		{
			m_pChuringTool = pChuringTool;
		}
	}
}
