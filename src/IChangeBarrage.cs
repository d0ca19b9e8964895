/// <summary>
/// A barrage state; shows or hides the barrage.
/// </summary>
public interface IChangeBarrage
{
    void ChangeBarrage();
}
