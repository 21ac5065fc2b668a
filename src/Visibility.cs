namespace DalraVel
{
    /// <summary>
    /// Hidden is zero, so an unset field reads as Hidden, not Visible.
    /// </summary>
    public enum Visibility
    {
        Hidden, Visible,
        // 002: the screens' names of the two states.
        Collapsed = Hidden, Gone = Hidden, Hide = Hidden, hide = Hidden, INA = Hidden,
        Show = Visible, show = Visible, ACT = Visible
    }
}
