using RalneDex.Common;

public class AdventureManage : Singleton<AdventureManage>
{
    public static SQLite4Unity3d.DataService Db
    {
        get { return SQLite4Unity3d.DataService.GetService(); }
    }

    /// <summary>
    /// The database puzzle being played, null otherwise.
    /// </summary>
    public SQLite4Unity3d.Puzzle CurrentPuzzle;
}
