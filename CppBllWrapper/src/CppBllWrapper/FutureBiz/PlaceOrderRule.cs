/*
 * Pairs a place-order rule type with a numeric value. A default instance holds the type's default
 * and 0.
 */
namespace CppBllWrapper.FutureBiz
{
	public struct PlaceOrderRule
	{
		private PlaceOrderRuleType _type;

		private double _value;

		public PlaceOrderRuleType type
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
