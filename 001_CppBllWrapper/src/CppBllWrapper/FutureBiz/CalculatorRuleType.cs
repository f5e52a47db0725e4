namespace CppBllWrapper.FutureBiz
{
    /// <summary>
    /// Direction of conversion between a quantity and leverage.
    /// </summary>
    public enum CalculatorRuleType
    {
        NumToLever,
        LeverToNum,
        Unknown
    }
}
