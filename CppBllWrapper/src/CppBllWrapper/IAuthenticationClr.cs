namespace CppBllWrapper
{
    /// <summary>
    /// Authentication part of the back end; no managed caller uses a member of it.
    /// </summary>
    public interface IAuthenticationClr
    {
    }
}
