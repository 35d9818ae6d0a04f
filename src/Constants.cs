/// <summary>
/// Static flags, false at start and after each Engine.Reload.
/// </summary>
public static class Constants {

	public static bool levelComplete;
	public static bool isSteeringWheel, isSteerButton, isSteertilt;
}
