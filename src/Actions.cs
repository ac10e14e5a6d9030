/// <summary>
/// Player actions of the game; GameController keeps them with its data.
/// </summary>
[System.Serializable]
public class Actions {
}
