namespace Libs.Core
{
    /// <summary>
    /// A handler with no argument (VideoPanel.onHeadBow/onHeadRise, MainPagePanel's buttons).
    /// </summary>
    public delegate void Listener();

    /// <summary>
    /// A handler with one argument (PierceTrigger's GameObject, LCBaseCheckBox's bool,
    /// ToggleButtonContainer's selected button).
    /// </summary>
    public delegate void Listener<T>(T arg);

    /// <summary>
    /// A handler with four arguments (DataGrid.onSelectionChanged: grid, last index, new index,
    /// whether the change was made by code).
    /// </summary>
    public delegate void Listener<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
