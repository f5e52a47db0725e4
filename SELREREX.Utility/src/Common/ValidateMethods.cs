using System.Text.RegularExpressions;

namespace SELREREX.Utility.Common
{
    public static class ValidateMethods
    {
        private static readonly Regex EmailRegex = new Regex(@"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");

        /// <summary>
        /// A mobile number (11 digits starting with 1) or a fixed line with area code, such as
        /// 021-12345678.
        /// </summary>
        private static readonly Regex PhoneRegex = new Regex(@"^(1[3-9]\d{9}|0\d{2,3}-?\d{7,8})$");

        public static bool ValidateEmail(string email)
        {
            return email != null && EmailRegex.IsMatch(email.Trim());
        }

        public static bool ValidatePhone(string phone)
        {
            return phone != null && PhoneRegex.IsMatch(phone.Trim());
        }
    }
}
