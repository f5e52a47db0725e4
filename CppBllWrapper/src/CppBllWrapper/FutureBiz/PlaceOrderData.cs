/*
 * Describes what to order: instrument, direction, position type, aim type, price type, price,
 * offset and source, with no volume. The same descriptive fields appear again on Order, but
 * nothing here copies them across.
 */
namespace CppBllWrapper.FutureBiz
{
	public class PlaceOrderData
	{
		/// <summary>
		/// CodeID is a struct, so reading codeId yields a copy; set the code or exchange by
		/// assigning a new CodeID.
		/// </summary>
		private CodeID _codeId;

		private Direct _direct;

		private PositionType _psType;

		private AimType _aimType;

		private OrderPriceType _orderPriceType;

		/// <summary>
		/// Stored as given; no check ties price to orderPriceType or bounds offset.
		/// </summary>
		private double _price;

		private int _offset;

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

		public int offset
		{
			get
			{
				return this._offset;
			}
			set
			{
				this._offset = value;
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
	}
}
