/// <summary>
/// Jungle targets; the value is a child index of UIManager.Targets.
/// </summary>
public enum AnimalType {
	Gorila, Bear, Elephant, Hipo, Lion, Zebra
}
