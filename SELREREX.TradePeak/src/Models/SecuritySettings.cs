/*
 * Declares a security settings type that holds no members.
 */
using SELREREX.TradePeak.Controls;

namespace SELREREX.TradePeak.Models
{
    public  class SecuritySettings
    {
       
    }
}
