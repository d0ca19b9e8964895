/// <summary>
/// Declares only an empty public constructor and holds no fields or other members.
/// </summary>
public class iOSDataProvider
{
    public iOSDataProvider()
    {
    }
}
