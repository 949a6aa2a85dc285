namespace SQLite4Unity3d
{
    /// <summary>
    /// 游戏记录: one won game.
    /// </summary>
    public class PlayHis
    {
        public int PuzzleID { get; set; }
        public string PuzzleStr { get; set; }
        public int PuzzleDiffcult { get; set; }
        /// <summary>
        /// In seconds.
        /// </summary>
        public int UsedTime { get; set; }
    }
}
