/*
 * Records one fill: account, instrument, trade number, system and local order ids, direction,
 * position and aim types, price, volume, time and source. Identical treats two Trade objects as
 * the same fill when instrument, account and tradeNo match, and it ignores every other field.
 */
using System;

namespace CppBllWrapper.FutureBiz
{
	public class Trade
	{
		private TradeAccountID _tradeAcc;

		private CodeID _codeId;

		/// <summary>
		/// Holds a Direct value separate from _direct. The two are set through different
		/// properties, and nothing keeps them in step.
		/// </summary>
		private Direct _directType;

		private string _tradeNo;

		private string _orderSysID;

		private string _userOrderLocalID;

		private Direct _direct;

		private PositionType _psType;

		private AimType _aimType;

		private double _tradePrice;

		private int _tradeVolume;

		/// <summary>
		/// Typed as ValueType, so any boxed struct can be stored here. It is null until set, and
		/// readers must cast it back to the type that was stored.
		/// </summary>
		private ValueType _tradeTime;

		private string _orderSource;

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

		public Direct directType
		{
			get
			{
				return this._directType;
			}
			set
			{
				this._directType = value;
			}
		}

		public string tradeNo
		{
			get
			{
				return this._tradeNo;
			}
			set
			{
				this._tradeNo = value;
			}
		}

		public string orderSysID
		{
			get
			{
				return this._orderSysID;
			}
			set
			{
				this._orderSysID = value;
			}
		}

		public string userOrderLocalID
		{
			get
			{
				return this._userOrderLocalID;
			}
			set
			{
				this._userOrderLocalID = value;
			}
		}

		public Direct direct
		{
			get
			{
				return this._direct;
			}
			set
			{
				this._direct = value;
			}
		}

		public PositionType psType
		{
			get
			{
				return this._psType;
			}
			set
			{
				this._psType = value;
			}
		}

		public AimType aimType
		{
			get
			{
				return this._aimType;
			}
			set
			{
				this._aimType = value;
			}
		}

		public double tradePrice
		{
			get
			{
				return this._tradePrice;
			}
			set
			{
				this._tradePrice = value;
			}
		}

		public int tradeVolume
		{
			get
			{
				return this._tradeVolume;
			}
			set
			{
				this._tradeVolume = value;
			}
		}

		public ValueType tradeTime
		{
			get
			{
				return this._tradeTime;
			}
			set
			{
				this._tradeTime = value;
			}
		}

		public string orederSource
		{
			get
			{
				return this._orderSource;
			}
			set
			{
				this._orderSource = value;
			}
		}

		/// <summary>
		/// Returns true for the same object and false for null. Otherwise it requires an equal
		/// codeId, equal accounts under the Compare.AreEqual null rule, and an equal tradeNo.
		/// </summary>
		public bool Identical(Trade trade)
		{
			bool result;
			if (trade == this)
			{
				result = true;
			}
			else
			{
				if (null == trade)
				{
					result = false;
				}
				else
				{
					CodeID codeID = trade._codeId;
					if (!this._codeId.Equals(codeID))
					{
						result = false;
					}
					else
					{
						TradeAccountID tradeAcc = trade._tradeAcc;
						bool thisNull = null == this._tradeAcc;
						bool otherNull = null == tradeAcc;
						if (thisNull != otherNull || (!thisNull && !this._tradeAcc.Equals(tradeAcc)))
						{
							result = false;
						}
						else
						{
							string text = trade._tradeNo;
							// Example: two fills with the same instrument, the same account and
							// tradeNo "T9" match even if tradePrice differs. Two null tradeNo
							// values also match.
							result = (this._tradeNo == text);
						}
					}
				}
			}
			return result;
		}
	}
}
