/*
 * Collects the inputs for logging an account in: trade channel id, login user id, investor and
 * contact details. Every field is a plain string that defaults to null. The class checks neither
 * presence nor format, so callers must validate values before use.
 */
namespace CppBllWrapper
{
	public class LoginAccountIn
	{
		private string _tradeChannelId;

		private string _loginUserId;

		private string _investor;

		private string _phoneNum;

		private string _qq;

		private string _mailingAddress;

		private string _email;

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

		public string loginUserId
		{
			get
			{
				return this._loginUserId;
			}
			set
			{
				this._loginUserId = value;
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

		public string phoneNum
		{
			get
			{
				return this._phoneNum;
			}
			set
			{
				this._phoneNum = value;
			}
		}

		public string qq
		{
			get
			{
				return this._qq;
			}
			set
			{
				this._qq = value;
			}
		}

		public string mailingAddress
		{
			get
			{
				return this._mailingAddress;
			}
			set
			{
				this._mailingAddress = value;
			}
		}

		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				this._email = value;
			}
		}
	}
}
