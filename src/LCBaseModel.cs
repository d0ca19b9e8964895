
/// <summary>
/// Base model
/// </summary>
public class LCBaseModel
{
}
