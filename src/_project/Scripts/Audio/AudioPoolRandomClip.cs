
/// <summary>
/// Declares a serializable class with no members, so an instance holds nothing.
/// </summary>
[System.Serializable]
public class AudioPoolRandomClip {
}
