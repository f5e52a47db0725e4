/*
 * Identifies a trading account by login id and trade id. Equals and GetHashCode are value-based
 * and are built from those same two fields. Both fields are mutable, so an instance must not be
 * changed while it serves as a key in a hashed collection.
 */
using System;

namespace CppBllWrapper
{
	public class TradeAccountID
	{
		private InterLoginId _userId;

		private string _tradeId;

		public InterLoginId userId
		{
			get
			{
				return this._userId;
			}
			set
			{
				this._userId = value;
			}
		}

		public string tradeId
		{
			get
			{
				return this._tradeId;
			}
			set
			{
				this._tradeId = value;
			}
		}

		public TradeAccountID(InterLoginId userId, string tradeId)
		{
			InterLoginId id = userId;
			this._userId = id;
			this._tradeId = tradeId;
		}

		/// <summary>
		/// Sets tradeId to a non-null value so that GetHashCode can call it; userId stays at its
		/// default with a null id.
		/// </summary>
		public TradeAccountID()
		{
			this._tradeId = "";
		}

		/// <summary>
		/// Calls _tradeId.GetHashCode directly, so tradeId must not be null when hashing.
		/// </summary>
		public override int GetHashCode()
		{
			InterLoginId id = this._userId;
			return this._tradeId.GetHashCode() + id.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			bool result;
			if (this == obj)
			{
				result = true;
			}
			else
			{
				if (null == obj)
				{
					result = false;
				}
				else
				{
					// Requires an exact runtime type match, so a subclass instance never equals a
					// base instance.
					if (base.GetType() != obj.GetType())
					{
						result = false;
					}
					else
					{
						TradeAccountID tradeAccountID = (TradeAccountID)obj;
						string text = this._tradeId;
						if (tradeAccountID._tradeId != text)
						{
							result = false;
						}
						else
						{
							InterLoginId interLoginId = tradeAccountID._userId;
							if (object.ReferenceEquals(this._userId, interLoginId))
							{
								result = true;
							}
							else
							{
								InterLoginId interLoginId2 = tradeAccountID._userId;
								if (!this._userId.Equals(interLoginId2))
								{
									result = false;
								}
								else
								{
									string text2 = tradeAccountID._tradeId;
									result = (this._tradeId == text2);
								}
							}
						}
					}
				}
			}
			return result;
		}
	}
}
