/*
 * Holds one order's state: instrument, account, exchange and local order numbers, direction and
 * type settings, status, requested and filled volumes, and prices. Identical decides whether two
 * Order objects describe the same order using instrument, account and localOrderNo only, so a
 * later snapshot with a new status or fill still matches an earlier one. Equals and GetHashCode
 * are not overridden, so collections keyed on Order use reference identity.
 */
using System;

namespace CppBllWrapper.FutureBiz
{
	public class Order
	{
		private CodeID _codeId;

		/// <summary>
		/// This is a shared reference, and Identical compares it with TradeAccountID.Equals rather
		/// than by reference.
		/// </summary>
		private TradeAccountID _tradeAcc;

		private string _orderNo;

		private string _localOrderNo;

		private string _tradeDate;

		/// <summary>
		/// Defaults to DateTime.MinValue until set.
		/// </summary>
		private DateTime _insertTime;

		private string _failReason;

		private Direct _direct;

		private AimType _aimType;

		private OrderPriceType _orderPriceType;

		private PositionType _psType;

		private OrderStatus _status;

		private double _price;

		private int _orderVolume;

		private int _filledVolume;

		private double _fillPrice;

		private double _tradeCost;

		private string _clientOrderFlag;

		private string _orderSource;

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

		public string orderNo
		{
			get
			{
				return this._orderNo;
			}
			set
			{
				this._orderNo = value;
			}
		}

		public string localOrderNo
		{
			get
			{
				return this._localOrderNo;
			}
			set
			{
				this._localOrderNo = value;
			}
		}

		public string tradeDate
		{
			get
			{
				return this._tradeDate;
			}
			set
			{
				this._tradeDate = value;
			}
		}

		public DateTime insertTime
		{
			get
			{
				return this._insertTime;
			}
			set
			{
				this._insertTime = value;
			}
		}

		public string failReason
		{
			get
			{
				return this._failReason;
			}
			set
			{
				this._failReason = value;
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

		public OrderPriceType orderPriceType
		{
			get
			{
				return this._orderPriceType;
			}
			set
			{
				this._orderPriceType = value;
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

		public OrderStatus status
		{
			get
			{
				return this._status;
			}
			set
			{
				this._status = value;
			}
		}

		public double price
		{
			get
			{
				return this._price;
			}
			set
			{
				this._price = value;
			}
		}

		public int orderVolume
		{
			get
			{
				return this._orderVolume;
			}
			set
			{
				this._orderVolume = value;
			}
		}

		public int filledVolume
		{
			get
			{
				return this._filledVolume;
			}
			set
			{
				this._filledVolume = value;
			}
		}

		public double fillPrice
		{
			get
			{
				return this._fillPrice;
			}
			set
			{
				this._fillPrice = value;
			}
		}

		public double tradeCost
		{
			get
			{
				return this._tradeCost;
			}
			set
			{
				this._tradeCost = value;
			}
		}

		public string clientOrderFlag
		{
			get
			{
				return this._clientOrderFlag;
			}
			set
			{
				this._clientOrderFlag = value;
			}
		}

		public string orderSource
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
		/// Returns true for the same object and false for null. Otherwise it returns true only when
		/// codeId, tradeAcc and localOrderNo all match; orderNo, status, volumes and prices are
		/// ignored.
		/// </summary>
		public bool Identical(Order order)
		{
			bool result;
			if (this == order)
			{
				result = true;
			}
			else
			{
				if (null == order)
				{
					result = false;
				}
				else
				{
					CodeID codeID = order._codeId;
					// CodeID uses default struct equality, so both the code strings and the
					// exchanges must be equal.
					if (!this._codeId.Equals(codeID))
					{
						result = false;
					}
					else
					{
						TradeAccountID tradeAcc = order._tradeAcc;
						bool thisNull = null == this._tradeAcc;
						bool otherNull = null == tradeAcc;
						// Applies the same null rule as Compare.AreEqual: two null accounts match,
						// a single null fails, and two non-null accounts go to
						// TradeAccountID.Equals.
						if (thisNull != otherNull || (!thisNull && !this._tradeAcc.Equals(tradeAcc)))
						{
							result = false;
						}
						else
						{
							string text = order._localOrderNo;
							// String == compares content, and two null localOrderNo values count
							// as equal. Example: two orders with equal codeId and account and
							// localOrderNo "A1" but different statuses still return true.
							result = (this._localOrderNo == text);
						}
					}
				}
			}
			return result;
		}
	}
}
