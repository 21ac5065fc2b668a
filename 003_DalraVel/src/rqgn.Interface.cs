namespace DalraVel
{
    /// <summary>
    /// Hidden is zero, so an unset field reads as Hidden, not Visible.
    /// </summary>
    public enum Visibility
    {
        Hidden, Visible
    }
}
