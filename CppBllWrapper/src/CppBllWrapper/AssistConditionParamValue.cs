/*
 * Defines the parameter kinds an assist condition can carry, plus a pair that stores one parameter
 * as its kind and a value kept as text, whatever the kind.
 */
namespace CppBllWrapper
{
    public enum AssistConditionParamType
    {
        Unknown,
        LimitPrice,
        LastPrice,
        TodayHighPrice,
        TodayLowPrice,
        TodayAveragePrice,
        TodayOpenPrice,
        StopLose,
        StopProfit,
        CheckTime,
        CheckAccountRisk,
        RetraceDyEquity,
        Offset,
        Percent,
        Second,
        Money,
        Point,
        Minute,
        Add,
        Reduce,
        Greater,
        Less,
        Satisfy,
        NoSatisfy,
        /// <summary>
        /// The aliases from here on add no new numbers, since each reuses an earlier member:
        /// APointCoverBPoint equals Money (15) and RelationNone equals NoSatisfy (23). ToString on
        /// such a value may therefore return either name.
        /// </summary>
        None = Unknown,
        APointCoverBPoint = Money,
        APointCoverBRate = Percent,
        PointEntrust = Point,
        PointMinite = Minute,
        PointSecond = Second,
        RelationAdd = Add,
        RelationMinus = Reduce,
        RelationGreat = Greater,
        RelationLess = Less,
        RelationOption = Satisfy,
        RelationNone = NoSatisfy
    };

    public class AssistConditionParamValue
    {
        private AssistConditionParamType paramType;
        private string paramValue;

        public AssistConditionParamType type
        {
            get { return paramType; }
            set { paramType = value; }
        }
        public string value
        {
            get { return paramValue; }
            set { paramValue = value; }
        }
    }
}
