/// <summary>
/// Kitchen station kinds that recipe tasks name; NONE is zero.
/// </summary>
public enum StationID
{
	NONE = 0,
	PrepTable = 1,
	Stove = 2,
	Oven = 3,
	Fridge = 4,
	Shelves = 5,
	Sink = 6,
	Staging = 7,
	SpecialIngredient = 8
}
