/*
 * Renders an SMS code input. The constructor takes the names of the form fields that hold the
 * mobile number and the captcha key, plus the SMS type. All three values go to the client
 * unchanged under camel-cased keys.
 */
namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

public class SmsCodeAttribute : ControlAttribute
{
    public string MobileField { get; }
    public string SmsType { get; }
    public string CaptchaKeyField { get; }

    public SmsCodeAttribute(string mobileField, string smsType, string captchaKeyField)
    {
        MobileField = mobileField;
        SmsType = smsType;
        CaptchaKeyField = captchaKeyField;
    }

    public override string GetClientType()
    {
        return "smscode";
    }

    public override object GetClientParams()
    {
        return new
        {
            mobileField = MobileField, captchaKeyField = CaptchaKeyField, smsType = SmsType,
        };
    }
}
