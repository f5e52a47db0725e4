/*
 * Holds the outcome of a call as an integer code and a message. It reports success exactly when
 * the code is zero.
 */
namespace CppBllWrapper
{
	public struct CallResult
	{
		private int _errCode;

		private string _errMsg;

		public int errCode
		{
			get
			{
				return this._errCode;
			}
			set
			{
				this._errCode = value;
			}
		}

		public string errMsg
		{
			get
			{
				return this._errMsg;
			}
			set
			{
				this._errMsg = value;
			}
		}

		/// <summary>
		/// A default CallResult also counts as a success, because its code starts at zero and its
		/// message at null.
		/// </summary>
		public bool Succcess
		{
			get
			{
				return 0 == this._errCode;
			}
		}

		public CallResult(int code, string msg)
		{
			this._errCode = code;
			this._errMsg = msg;
		}
	}
}
