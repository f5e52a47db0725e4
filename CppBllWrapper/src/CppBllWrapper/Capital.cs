/*
 * Holds a snapshot of one trading account's funds: balances, margins, deposits and withdrawals,
 * fees, profits, leverage and market values. Each value is a plain stored double. No property
 * derives from another, so changing fee or positionProfit leaves balance, risk and the leverage
 * figures untouched, and whoever fills the object must keep them consistent. Each property carries
 * a Chinese DescriptionAttribute that reflection-based readers such as TypeDescriptor can surface
 * as a label.
 */
using System.ComponentModel;

namespace CppBllWrapper
{
	public class Capital
	{
		/// <summary>
		/// This is a reference to a TradeAccountID, so assigning it shares that instance and any
		/// later change to its fields is seen by every holder.
		/// </summary>
		private TradeAccountID _tradeAccount;

		private double _preBalance;

		private double _preCloseBalance;

		private double _balance;

		private double _availableTrade;

		private double _availableWithdraw;

		private double _margin;

		private double _frozenMargin;

		private double _deposit;

		private double _withdraw;

		private double _fee;

		private double _positionProfit;

		private double _closeProfit;

		private double _risk;

		private double _totalLever;

		private double _netLever;

		private double _netAbsLever;

		private double _totalMarketValue;

		private double _netMarketValue;

		private double _preCloseProfit;

		private string _comment;

		[Description("资金账号")]
		public TradeAccountID tradeAcccount
		{
			get
			{
				return this._tradeAccount;
			}
			set
			{
				this._tradeAccount = value;
			}
		}

		/// <summary>
		/// Labelled as the previous day's settled balance, which is distinct from preCloseBalance,
		/// labelled as the previous day's closing equity.
		/// </summary>
		[Description("昨日结存")]
		public double preBalance
		{
			get
			{
				return this._preBalance;
			}
			set
			{
				this._preBalance = value;
			}
		}

		[Description("昨日收盘权益")]
		public double preCloseBalance
		{
			get
			{
				return this._preCloseBalance;
			}
			set
			{
				this._preCloseBalance = value;
			}
		}

		/// <summary>
		/// Labelled as dynamic equity. It is stored as given and is not recomputed from preBalance,
		/// deposits, withdrawals, fees or profits.
		/// </summary>
		[Description("动态权益")]
		public double balance
		{
			get
			{
				return this._balance;
			}
			set
			{
				this._balance = value;
			}
		}

		/// <summary>
		/// Labelled as funds available for trading; avalbaleWithdraw below is labelled as
		/// withdrawable funds.
		/// </summary>
		[Description("可用资金")]
		public double availbaleTrade
		{
			get
			{
				return this._availableTrade;
			}
			set
			{
				this._availableTrade = value;
			}
		}

		[Description("可取资金")]
		public double avalbaleWithdraw
		{
			get
			{
				return this._availableWithdraw;
			}
			set
			{
				this._availableWithdraw = value;
			}
		}

		[Description("持仓保证金")]
		public double margin
		{
			get
			{
				return this._margin;
			}
			set
			{
				this._margin = value;
			}
		}

		/// <summary>
		/// Labelled as frozen margin and kept apart from margin, which is labelled as position
		/// margin.
		/// </summary>
		[Description("冻结保证金")]
		public double frozenMargin
		{
			get
			{
				return this._frozenMargin;
			}
			set
			{
				this._frozenMargin = value;
			}
		}

		[Description("入金")]
		public double deposite
		{
			get
			{
				return this._deposit;
			}
			set
			{
				this._deposit = value;
			}
		}

		[Description("出金")]
		public double withdraw
		{
			get
			{
				return this._withdraw;
			}
			set
			{
				this._withdraw = value;
			}
		}

		[Description("手续费")]
		public double fee
		{
			get
			{
				return this._fee;
			}
			set
			{
				this._fee = value;
			}
		}

		[Description("浮动盈亏")]
		public double positionProfit
		{
			get
			{
				return this._positionProfit;
			}
			set
			{
				this._positionProfit = value;
			}
		}

		[Description("平仓盈亏")]
		public double closeProfit
		{
			get
			{
				return this._closeProfit;
			}
			set
			{
				this._closeProfit = value;
			}
		}

		/// <summary>
		/// Labelled as risk degree; nothing here computes it or bounds it.
		/// </summary>
		[Description("风险度")]
		public double risk
		{
			get
			{
				return this._risk;
			}
			set
			{
				this._risk = value;
			}
		}

		[Description("总杠杆")]
		public double totalLever
		{
			get
			{
				return this._totalLever;
			}
			set
			{
				this._totalLever = value;
			}
		}

		[Description("净杠杆")]
		public double netLever
		{
			get
			{
				return this._netLever;
			}
			set
			{
				this._netLever = value;
			}
		}

		/// <summary>
		/// The label reads leverage ratio. The three leverage figures are stored independently of
		/// each other.
		/// </summary>
		[Description("杠杆率")]
		public double netAbsLever
		{
			get
			{
				return this._netAbsLever;
			}
			set
			{
				this._netAbsLever = value;
			}
		}

		[Description("总市值")]
		public double totalMarketValue
		{
			get
			{
				return this._totalMarketValue;
			}
			set
			{
				this._totalMarketValue = value;
			}
		}

		[Description("净市值")]
		public double netMarketValue
		{
			get
			{
				return this._netMarketValue;
			}
			set
			{
				this._netMarketValue = value;
			}
		}

		[Description("盈亏C")]
		public double preCloseProfit
		{
			get
			{
				return this._preCloseProfit;
			}
			set
			{
				this._preCloseProfit = value;
			}
		}

		[Description("注释")]
		public string comment
		{
			get
			{
				return this._comment;
			}
			set
			{
				this._comment = value;
			}
		}
	}
}
