namespace SELREREX.TradePeak.Entity
{
	/// <summary>
	/// 条件类别
	/// </summary>
	public enum ConditionCategory
	{
		/// <summary>
		///  平仓条件
		/// </summary>
		CoverCondition = 0,
		/// <summary>
		/// 平仓追加条件
		/// </summary>
		CoverAddCondtion = 1,
		///<summary>
		/// 开仓条件
		///</summary>
		OpenCondtion = 2,
		/// <summary>
		/// 开仓追加条件
		/// </summary>
		OpenAddCondtion = 3
	};
}
