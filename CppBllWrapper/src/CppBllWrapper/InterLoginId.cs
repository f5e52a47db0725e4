/*
 * Wraps a login id string in a value type, and its default holds null.
 */
namespace CppBllWrapper
{
	public struct InterLoginId
	{
		private string _id;

		public string id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		public InterLoginId(string uid)
		{
			this._id = uid;
		}
	}
}
