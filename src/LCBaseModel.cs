using Libs.Core;

/// <summary>
/// Base model
/// </summary>
public class LCBaseModel
{
}
