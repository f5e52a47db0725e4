/*
 * Carries a cancel request that names the account, the instrument and the local order number.
 * Because CodeID is a struct, codeId returns a copy, so change it by assigning a whole new CodeID.
 */
namespace CppBllWrapper.FutureBiz
{
	public class CancelOrder
	{
		private TradeAccountID _tradeAcc;

		private CodeID _codeId;

		private string _localOrderNo;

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

		public string localOrderNo
		{
			get
			{
				return this._localOrderNo;
			}
			set
			{
				this._localOrderNo = value;
			}
		}
	}
}
