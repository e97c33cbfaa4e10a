/// <summary>
/// The numbers are stored in saves (gamedataserializer.cs).
/// </summary>
public enum TutorialLines
{
	gender = -3,
	pay = -2,
	none = -1,
	buildAltar = 0,
	buildGold = 1,
	hireUnits = 2,
	usePortal = 3,
	defTutor = 4
}
