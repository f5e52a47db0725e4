/*
 * Carries update information: whether the update is forced and a URL string, which are false and
 * null by default.
 */
namespace CppBllWrapper
{
	public class UpdateInfo
	{
		private bool _force;

		private string _updateUrl;

		public bool Force
		{
			get
			{
				return this._force;
			}
			set
			{
				this._force = value;
			}
		}

		public string updateUrl
		{
			get
			{
				return this._updateUrl;
			}
			set
			{
				this._updateUrl = value;
			}
		}
	}
}
