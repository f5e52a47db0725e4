/*
 * Pairs an instrument CodeID with an int volume. codeId returns a copy, so reassign it whole.
 */
namespace CppBllWrapper
{
	public class UserDefineVolume
	{
		private CodeID _codeId;

		private int _volume;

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

		public int volume
		{
			get
			{
				return this._volume;
			}
			set
			{
				this._volume = value;
			}
		}
	}
}
