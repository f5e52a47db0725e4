/*
 * Holds position quantities and figures for one holding: total, average price, today's and
 * yesterday's volumes with their costs, frozen-close volume, profit, market value, lever and
 * balance difference. All values are stored as given. Nothing enforces that total equals today
 * plus yestoday, and nothing recomputes avgPrice from the costs.
 */
namespace CppBllWrapper.FutureBiz
{
	public class PositionSizeValue
	{
		private int _total;

		private double _avgPrice;

		/// <summary>
		/// Volumes are int and costs are double, and a default instance reads zero everywhere.
		/// </summary>
		private int _today;

		private double _todayCost;

		private int _yesterday;

		private double _yesterdayCost;

		private int _frozenClose;

		private double _profit;

		private double _marketValue;

		private double _lever;

		private double _balanceDiffer;

		public int total
		{
			get
			{
				return this._total;
			}
			set
			{
				this._total = value;
			}
		}

		public double avgPrice
		{
			get
			{
				return this._avgPrice;
			}
			set
			{
				this._avgPrice = value;
			}
		}

		public int today
		{
			get
			{
				return this._today;
			}
			set
			{
				this._today = value;
			}
		}

		public double todayCost
		{
			get
			{
				return this._todayCost;
			}
			set
			{
				this._todayCost = value;
			}
		}

		/// <summary>
		/// The yestoday and yestodayCost properties read and write the _yesterday and
		/// _yesterdayCost fields.
		/// </summary>
		public int yestoday
		{
			get
			{
				return this._yesterday;
			}
			set
			{
				this._yesterday = value;
			}
		}

		public double yestodayCost
		{
			get
			{
				return this._yesterdayCost;
			}
			set
			{
				this._yesterdayCost = value;
			}
		}

		public int frozenClose
		{
			get
			{
				return this._frozenClose;
			}
			set
			{
				this._frozenClose = value;
			}
		}

		public double profit
		{
			get
			{
				return this._profit;
			}
			set
			{
				this._profit = value;
			}
		}

		public double marketValue
		{
			get
			{
				return this._marketValue;
			}
			set
			{
				this._marketValue = value;
			}
		}

		public double lever
		{
			get
			{
				return this._lever;
			}
			set
			{
				this._lever = value;
			}
		}

		public double balanceDiffer
		{
			get
			{
				return this._balanceDiffer;
			}
			set
			{
				this._balanceDiffer = value;
			}
		}
	}
}
