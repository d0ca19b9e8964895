/// <summary>
/// One entry of a catalogue menu: the shown name and the category id sent with the list request.
/// </summary>
public class ListMenuVo
{
    public string name;
    public string classId;
}
