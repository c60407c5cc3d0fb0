namespace Sysato.AspNetCore.MP.DynamicForm.Controls;

/// <summary>
/// 用于生成动态表单的前端控件
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public abstract class ControlAttribute : Attribute
{
    /// <summary>
    /// 获取客户端控件名称
    /// </summary>
    /// <returns></returns>
    public abstract string GetClientType();

    /// <summary>
    /// 获取客户端参数
    /// </summary>
    /// <returns></returns>
    public abstract object GetClientParams();
}
