/*
 * Maps each difficulty to its Chinese name through an extension method on DifficultyEnum.
 */
using System.Collections.Generic;

namespace EnumMap
{
    public static class DifficultyDesc
    {
        private static readonly Dictionary<DifficultyEnum, string> chineseNames = new Dictionary<DifficultyEnum, string>
        {
            { DifficultyEnum.VeryEasy, "非常简单" },
            { DifficultyEnum.Easy, "简单" },
            { DifficultyEnum.Normal, "普通" },
            { DifficultyEnum.Hard, "困难" },
            { DifficultyEnum.Expert, "专家" },
            { DifficultyEnum.Extreme, "极限" }
        };

        /// <summary>
        /// 难度的中文名
        /// </summary>
        public static string GetDesc(this DifficultyEnum difficulty)
        {
            // A value missing from the table, such as an int cast to the enum, throws
            // KeyNotFoundException.
            return chineseNames[difficulty];
        }
    }
}
