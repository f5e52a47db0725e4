/*
 * Identifies an instrument by code and exchange as a value type, so copies compare and hash by
 * content.
 */
using System.Security;

namespace CppBllWrapper
{
	public struct CodeID
	{
		private string _code;

		private ExchangePlace _exch;

		public string code
		{
			get
			{
				return this._code;
			}
			set
			{
				this._code = value;
			}
		}

		public ExchangePlace exch
		{
			get
			{
				return this._exch;
			}
			set
			{
				this._exch = value;
			}
		}

		public CodeID(string code, ExchangePlace exch)
		{
			this._code = code;
			this._exch = exch;
		}

		/// <summary>
		/// Adds the exchange hash to the code hash and treats a null code as zero. Equality falls
		/// back to the default field-wise struct comparison.
		/// </summary>
		public override int GetHashCode()
		{
			int num = 0;
			string text = this._code;
			if (null != text)
			{
				num = this._code.GetHashCode();
			}
			ExchangePlace place = this._exch;
			return place.GetHashCode() + num;
		}

		public override string ToString()
		{
			string text = this._code;
			ExchangePlace place = this._exch;
			return place.ToString() + text;
		}
	}
}
