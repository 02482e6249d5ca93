namespace VideoBar.Models
{
    /// <summary>
    /// Shared database access scope named by the models' using static lines; it holds no members.
    /// </summary>
    public static class DBアクセス
    {
    }
}
