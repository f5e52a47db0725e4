/*
 * Pairs a calculator rule type with a numeric value. A default instance holds the type's default
 * and 0.
 */
namespace CppBllWrapper.FutureBiz
{
	public struct CalculatorRule
	{
		private CalculatorRuleType _type;

		private double _value;

		public CalculatorRuleType type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		public double value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
			}
		}
	}
}
