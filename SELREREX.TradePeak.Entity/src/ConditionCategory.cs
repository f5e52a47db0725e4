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
		OpenAddCondtion = 3,
		/// <summary>
		/// 止损条件
		/// </summary>
		Stop = 4,
		/// <summary>
		/// 止盈条件
		/// </summary>
		Goal = 5,
		/// <summary>
		/// 自动补单条件
		/// </summary>
		BackToAssistant = 6,
		/// <summary>
		/// 自动补单附加条件
		/// </summary>
		BackToAddAssistant = 7,
		/// <summary>
		/// 触发条件
		/// </summary>
		BackTrigger = 8,
		/// <summary>
		/// 触发附加条件
		/// </summary>
		BackTriggerAdditional = 9,
		// The same categories under the names 003 also uses.
		Entry = OpenCondtion, Exit = CoverCondition,
		OpenPriceAttribute = OpenCondtion, OpenAdditionalAttribute = OpenAddCondtion,
		CoverPriceAttribute = CoverCondition, CoverAdditionalAttribute = CoverAddCondtion
	};
}
