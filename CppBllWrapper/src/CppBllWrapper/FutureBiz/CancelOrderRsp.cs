/*
 * Carries the reply to a cancel request. It echoes the account and instrument and holds the system
 * order id and the local order id as separate strings, either of which may be null.
 */
namespace CppBllWrapper.FutureBiz
{
	public class CancelOrderRsp
	{
		private TradeAccountID _tradeAcc;

		private CodeID _codeId;

		private string _sysOrderId;

		private string _localOrderId;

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

		public CodeID codeId
		{
			get
			{
				return this._codeId;
			}
			set
			{
				this._codeId = value;
			}
		}

		public string sysOrderId
		{
			get
			{
				return this._sysOrderId;
			}
			set
			{
				this._sysOrderId = value;
			}
		}

		public string localOrderId
		{
			get
			{
				return this._localOrderId;
			}
			set
			{
				this._localOrderId = value;
			}
		}
	}
}
