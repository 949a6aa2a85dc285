using SQLite;

namespace SQLite4Unity3d
{
    public class Puzzle
    {
        [PrimaryKey]
        public int ID { get; set; }
        /// <summary>
        /// 81 digits, row by row, 0 for a blank.
        /// </summary>
        public string PuzzleStr { get; set; }
        public int Diffcult { get; set; }
    }
}
