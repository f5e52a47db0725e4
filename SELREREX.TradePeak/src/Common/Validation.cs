/*
 * Holds WPF ValidationRule classes for input bindings. The email and phone rules accept a null or
 * empty value, so the field is optional, and hand the format check to ValidateMethods. The
 * required rule rejects null, empty and whitespace-only input. None of them use the culture
 * argument.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// 验证邮箱，并给出错误提示
    /// </summary>
    public class EmailValidationRule : ValidationRule
    {
        public EmailValidationRule()
        { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
                return new ValidationResult(true, null);

            // A whitespace-only string is not empty, so it passes the check below and goes on to
            // the email format check.
            string strValue = value.ToString();

            //非空
            if (String.IsNullOrEmpty(strValue))
                return new ValidationResult(true, null);

            //验证邮箱
            if (!ValidateMethods.ValidateEmail(strValue))
                return new ValidationResult(false, "输入的邮箱地址无效！");

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// 非空内容验证
    /// </summary>
    public class RequiredValidationRule : ValidationRule
    {
        public RequiredValidationRule()
        { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {

            // The null branch and the whitespace branch give slightly different messages, one with
            // "!" and one without.
            if (value == null)
                return new ValidationResult(false, "内容不能为空!");

            string strValue = value.ToString();

            // Unlike the other rules, whitespace-only input counts as empty here.
            if (string.IsNullOrWhiteSpace(strValue))
                return new ValidationResult(false, "内容不能为空");

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// 验证电话号码的合法性
    /// </summary>
    public class PhoneValidationRule : ValidationRule
    {
        public PhoneValidationRule()
        { }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
                return new ValidationResult(true, null);

            string strValue = value.ToString();

            // As with the email rule, only null or "" skip the format check; spaces are passed to
            // ValidatePhone.
            if (String.IsNullOrEmpty(strValue))
                return new ValidationResult(true, null);

            if (!ValidateMethods.ValidatePhone(strValue))
                return new ValidationResult(false, "输入的电话号码无效！");

            return ValidationResult.ValidResult;
        }
    }
}
