/*
 * Describes a trade channel: id, server IP list, port, broker id and name, channel and counter
 * types, and seat, all stored as given.
 */
using System.Collections.Generic;

namespace CppBllWrapper
{
	public class TradeChannel
	{
		private string _id;

		/// <summary>
		/// The list is set and returned by reference, so the caller and this object share one List.
		/// It is null until assigned.
		/// </summary>
		private List<string> _ipList;

		/// <summary>
		/// A signed 16-bit value, which holds -32768 to 32767.
		/// </summary>
		private short _port;

		private string _brokerId;

		private string _broker;

		private string _channelType;

		private string _counterType;

		private string _seat;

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

		public List<string> ipList
		{
			get
			{
				return this._ipList;
			}
			set
			{
				this._ipList = value;
			}
		}

		public short port
		{
			get
			{
				return this._port;
			}
			set
			{
				this._port = value;
			}
		}

		public string brokerId
		{
			get
			{
				return this._brokerId;
			}
			set
			{
				this._brokerId = value;
			}
		}

		/// <summary>
		/// borker and channeltype read and write _broker and _channelType.
		/// </summary>
		public string borker
		{
			get
			{
				return this._broker;
			}
			set
			{
				this._broker = value;
			}
		}

		public string channeltype
		{
			get
			{
				return this._channelType;
			}
			set
			{
				this._channelType = value;
			}
		}

		public string counterType
		{
			get
			{
				return this._counterType;
			}
			set
			{
				this._counterType = value;
			}
		}

		public string seat
		{
			get
			{
				return this._seat;
			}
			set
			{
				this._seat = value;
			}
		}
	}
}
