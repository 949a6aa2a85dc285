/// <summary>
/// Six difficulty levels ordered from easiest to hardest, with implicit values zero through five.
/// </summary>
[System.Serializable]
public enum DifficultyEnum {
	VeryEasy,
    Easy,
    Normal,
    Hard,
    Expert,
    Extreme
}
