/*
 * Wraps an order request: an account, the order details, a quantity and a client flag. The
 * quantity lives here rather than in PlaceOrderData. Because detail is a reference, requests that
 * share one PlaceOrderData see each other's edits.
 */
namespace CppBllWrapper.FutureBiz
{
	public class PlaceOrder
	{
		private TradeAccountID _tradeAcc;

		private PlaceOrderData _detail;

		private int _quantity;

		private string _clientOrderFlag;

		public TradeAccountID tradeAcc
		{
			get
			{
				return this._tradeAcc;
			}
			set
			{
				this._tradeAcc = value;
			}
		}

		public PlaceOrderData detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				this._detail = value;
			}
		}

		public int quantity
		{
			get
			{
				return this._quantity;
			}
			set
			{
				this._quantity = value;
			}
		}

		public string clientOrderFlag
		{
			get
			{
				return this._clientOrderFlag;
			}
			set
			{
				this._clientOrderFlag = value;
			}
		}
	}
}
