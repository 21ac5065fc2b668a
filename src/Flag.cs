namespace DalraVel
{
    /// <summary>
    /// Off is zero, so a field never set reads as Off.
    /// </summary>
    public enum Flag
    {
        Off,On,
        // 001 widgets: no flag set is the Off state.
        None = Off
    }
}
