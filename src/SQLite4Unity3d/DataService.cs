/*
 * Answers the game's database queries over one cached SQLite connection: random or specific
 * puzzles and killer puzzles, play history inserts, and fastest times. GetService builds the
 * service on first use, copying the bundled database into the saved-data folder when no copy
 * exists there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;
using UnityEngine;

namespace SQLite4Unity3d
{
    /// <summary>
    /// The puzzle database. It works on a copy in the saved-data folder, made from StreamingAssets on first use.
    /// </summary>
    public class DataService
    {
        private const string DatabaseName = "sudoku.db";
        private static DataService service;

        private readonly string dbPath;
        private readonly SQLiteConnection _connection;

        private DataService(string dbPath)
        {
            this.dbPath = dbPath;
            // Only copied when absent, so play history saved in the existing copy is kept.
            if (!File.Exists(dbPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dbPath));
                File.Copy(Path.Combine(Application.streamingAssetsPath, DatabaseName), dbPath);
            }
            _connection = new SQLiteConnection(dbPath, (SQLite.SQLiteOpenFlags)(SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create));
        }

        public static DataService GetService()
        {
            var path = Path.Combine(Application.persistentDataPath, DatabaseName);
            // A new service is built if the persistent path changes.
            if (service == null || service.dbPath != path)
            {
                service = new DataService(path);
            }
            return service;
        }

        /// <summary>
        /// The fastest game of each difficulty.
        /// </summary>
        public IEnumerable<PlayHis> GetPlayHisMinUsedTime()
        {
            // Loads every history row into memory, then keeps the row with the least UsedTime for
            // each difficulty.
            return _connection.Table<PlayHis>().ToList().GroupBy(h => h.PuzzleDiffcult).Select(g => g.OrderBy(h => h.UsedTime).First());
        }

        /// <summary>
        /// The fastest game of one difficulty, or null.
        /// </summary>
        public PlayHis GetPlayHisMinUsedTime(DifficultyEnum difficulty)
        {
            var d = (int)difficulty;
            // Compares the column with the difficulty's int value; returns null when that
            // difficulty has no games.
            return _connection.Table<PlayHis>().Where(h => h.PuzzleDiffcult == d).OrderBy(h => h.UsedTime).FirstOrDefault();
        }

        public void AddPlayHis(PlayHis his)
        {
            _connection.Insert(his);
        }

        public KillerPuzzle GetRandomOneKillerPuzzle(int difficulty)
        {
            // Picks a random row of that difficulty, or null when there is none.
            return _connection.Query<KillerPuzzle>("select * from KillerPuzzle where Diffcult = ? order by random() limit 1", difficulty).FirstOrDefault();
        }

        public KillerPuzzle GetKillerPuzzle(int id)
        {
            return _connection.Find<KillerPuzzle>(id);
        }

        public Puzzle GetRandomOnePuzzle(DifficultyEnum difficulty)
        {
            // Same random pick as for killer puzzles, with the enum passed as its int.
            return _connection.Query<Puzzle>("select * from Puzzle where Diffcult = ? order by random() limit 1", (int)difficulty).FirstOrDefault();
        }

        public Puzzle GetPuzzle(int id)
        {
            return _connection.Find<Puzzle>(id);
        }
    }
}
