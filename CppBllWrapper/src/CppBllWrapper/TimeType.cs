/*
 * Periods from S1 to MON1 plus TICK, with UnkownTimeType at zero, so a default TimeType is
 * unknown. Later members alias these; for example, TIME_TYPE_M60 and TYP_HOUR1 both equal H1,
 * which is value seven.
 */
namespace CppBllWrapper
{
    public enum TimeType
    {
        UnkownTimeType,
        S1,
        S10,
        M1,
        M5,
        M15,
        M30,
        H1,
        H4,
        D1,
        W1,
        MON1,
        TICK,
        TYP_SECOND = S1,
        TIME_TYPE_S10 = S10,
        TIME_TYPE_M1 = M1, TYP_MIN1 = M1,
        TIME_TYPE_M5 = M5, TYP_MIN5 = M5,
        TIME_TYPE_M15 = M15, TYP_MIN15 = M15,
        TIME_TYPE_M30 = M30, TYP_MIN30 = M30,
        TIME_TYPE_M60 = H1, TYP_HOUR1 = H1,
        TIME_TYPE_M240 = H4, TYP_HOUR4 = H4,
        TIME_TYPE_DAY = D1, TYP_DAY1 = D1,
        TIME_TYPE_WEEK = W1, TYP_WEEK1 = W1,
        TIME_TYPE_MON = MON1, TYP_MONTH1 = MON1,
        TIME_TYPE_TICK = TICK, TYP_TICK = TICK
    }
}
