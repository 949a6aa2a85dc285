using SQLite;

namespace SQLite4Unity3d
{
    public class KillerPuzzle
    {
        [PrimaryKey]
        public int ID { get; set; }
        /// <summary>
        /// Cages such as 15{11,12,21}: the sum, then each cell as row and column from 1.
        /// </summary>
        public string SumGroup { get; set; }
        public int Diffcult { get; set; }
        /// <summary>
        /// In seconds; 0 when nobody has solved it.
        /// </summary>
        public int AverageUsedTime { get; set; }
        public int SolverCount { get; set; }
    }
}
