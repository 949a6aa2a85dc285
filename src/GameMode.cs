/// <summary>
/// Two game modes, Traditional and Primitive, with implicit values zero and one.
/// </summary>
public enum GameMode {
    Traditional,
    Primitive
}
