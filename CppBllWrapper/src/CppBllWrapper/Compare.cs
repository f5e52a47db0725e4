/*
 * Compares two trade accounts with null handling: two nulls are equal, a single null is unequal,
 * and otherwise TradeAccountID.Equals decides.
 */
using System;

namespace CppBllWrapper
{
	internal class Compare
	{
		public static bool AreEqual(TradeAccountID l, TradeAccountID r)
		{
			bool leftNull = null == l;
			bool rightNull = null == r;
			bool result;
			if (leftNull != rightNull)
			{
				result = false;
			}
			else
			{
				if (null != l)
				{
					result = l.Equals(r);
				}
				else
				{
					result = true;
				}
			}
			return result;
		}
	}
}
