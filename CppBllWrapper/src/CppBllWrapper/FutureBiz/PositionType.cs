/*
 * Open and close flags; a default value is Open, Auto sits at three after UnknownPositionType, and
 * Long and Short alias Open and Cover.
 */
namespace CppBllWrapper.FutureBiz
{
    public enum PositionType
    {
        Open,
        Cover,
        UnknownPositionType,
        Auto,
        PtOpen = Open, Today = Open, Normal = Open, Long = Open,
        PtCover = Cover, History = Cover, Close = Cover, Speculation = Cover, Short = Cover,
        PtUnknown = UnknownPositionType
    }
}
