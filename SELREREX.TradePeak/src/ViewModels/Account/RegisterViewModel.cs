/*
 * Declares an empty registration view model with only a constructor.
 */
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Account
{
    class RegisterViewModel
    {
        public RegisterViewModel ()
        {

        }
    }
}
