/// <summary>
/// The platform the app runs on; selects the data exchange with the host.
/// </summary>
public enum EnvironmentEnum
{
    Android,
    iOS,
    Editor
}
