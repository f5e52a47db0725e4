/*
 * Two calculation rules plus Unknown; every later member is an alias, so NUM, KQ and Week all
 * equal NumToLever.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum CalculatorRuleType
    {
        NumToLever,
        LeverToNum,
        Unknown,
        CR_NumToLever = NumToLever, NUM = NumToLever, KQ = NumToLever, Week = NumToLever,
        CR_LeverToNum = LeverToNum, LEVER = LeverToNum, NKHeight = LeverToNum, Day = LeverToNum,
        CR_Unknown = Unknown
    }
}
