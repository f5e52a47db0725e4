/*
 * Describes a trading user: internal login id, login user, channel, investor, broker, seat, note
 * and a logged-in flag. Every value is stored as given.
 */
namespace CppBllWrapper
{
	public class TradeUser
	{
		/// <summary>
		/// This is a struct copy, so assigning a new InterLoginId replaces it; its id defaults to
		/// null.
		/// </summary>
		private InterLoginId _accountIndex;

		private string _logInUser;

		private string _tradeChannelId;

		private string _investor;

		private string _broker;

		private string _seat;

		private string _loginUserNote;

		/// <summary>
		/// False until set; nothing here changes it on its own.
		/// </summary>
		private bool _isLogin;

		public InterLoginId accountIndex
		{
			get
			{
				return this._accountIndex;
			}
			set
			{
				this._accountIndex = value;
			}
		}

		public string logInUser
		{
			get
			{
				return this._logInUser;
			}
			set
			{
				this._logInUser = value;
			}
		}

		public string tradeChannelId
		{
			get
			{
				return this._tradeChannelId;
			}
			set
			{
				this._tradeChannelId = value;
			}
		}

		public string investor
		{
			get
			{
				return this._investor;
			}
			set
			{
				this._investor = value;
			}
		}

		public string broker
		{
			get
			{
				return this._broker;
			}
			set
			{
				this._broker = value;
			}
		}

		public string seat
		{
			get
			{
				return this._seat;
			}
			set
			{
				this._seat = value;
			}
		}

		public string loginUserNote
		{
			get
			{
				return this._loginUserNote;
			}
			set
			{
				this._loginUserNote = value;
			}
		}

		public bool IsLogin
		{
			get
			{
				return this._isLogin;
			}
			set
			{
				this._isLogin = value;
			}
		}
	}
}
