/// <summary>
/// City targets; the value is a child index of UIManager.CityTargets.
/// </summary>
public enum ObjectTypes {
	human, vehicle, pole, tree, building
}
