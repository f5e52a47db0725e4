/*
 * Holds one user's registration record: id, password, name, phone, email, qqNum, identity,
 * registration time and an enable flag. Every text field is a plain string that defaults to null
 * and is neither validated nor transformed.
 */
namespace CppBllWrapper
{
	public class UserRegData
	{
		private string _userID;

		private string _password;

		private string _name;

		private string _phoneNum;

		private string _emailAddr;

		private string _qqNum;

		private string _userIdentity;

		/// <summary>
		/// Kept as text rather than DateTime, so no parsing happens here and the format is whatever
		/// the setter supplied.
		/// </summary>
		private string _registerTime;

		/// <summary>
		/// enable reads false until it is set to true.
		/// </summary>
		private bool _enable;

		public string userID
		{
			get
			{
				return this._userID;
			}
			set
			{
				this._userID = value;
			}
		}

		public string password
		{
			get
			{
				return this._password;
			}
			set
			{
				this._password = value;
			}
		}

		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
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

		public string emailAddr
		{
			get
			{
				return this._emailAddr;
			}
			set
			{
				this._emailAddr = value;
			}
		}

		public string qqNum
		{
			get
			{
				return this._qqNum;
			}
			set
			{
				this._qqNum = value;
			}
		}

		public string userIdentity
		{
			get
			{
				return this._userIdentity;
			}
			set
			{
				this._userIdentity = value;
			}
		}

		public string registerTime
		{
			get
			{
				return this._registerTime;
			}
			set
			{
				this._registerTime = value;
			}
		}

		public bool enable
		{
			get
			{
				return this._enable;
			}
			set
			{
				this._enable = value;
			}
		}
	}
}
