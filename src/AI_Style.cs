/// <summary>
/// Unit type codes (Base_AI.type): code / 10 is the category (0 person, 1 plane, 2 tank, 3 ship,
/// 4 building) and code % 10 the sub-type, e.g. TANK_ARRAY[3] is 23.
/// </summary>
public static class AI_Style
{
	private const int PERSON = 0;
	private const int PLANE = 10;
	private const int TANK = 20;
	private const int SHIP = 30;
	private const int BUILDING = 40;
	public static int[] PERSON_ARRAY = new int[3];
	public static int[] PLANE_ARRAY = new int[3];
	public static int[] TANK_ARRAY = new int[6];
	public static int[] SHIP_ARRAY = new int[4];
	public static int[] BUILDING_ARRAY = new int[10];

	public static void init()
	{
		fill(PERSON_ARRAY, PERSON);
		fill(PLANE_ARRAY, PLANE);
		fill(TANK_ARRAY, TANK);
		fill(SHIP_ARRAY, SHIP);
		fill(BUILDING_ARRAY, BUILDING);
	}

	private static void fill(int[] array, int start)
	{
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = start + i;
		}
	}

	/// <summary>
	/// Persons get no health bar, map marker or missile lock.
	/// </summary>
	public static bool checkCanShowHealth(int type)
	{
		return type >= PLANE;
	}

	/// <summary>
	/// Only persons and tanks may scatter away from an attack.
	/// </summary>
	public static bool checkCanMoveAway(int type)
	{
		return type < PLANE || (type >= TANK && type < SHIP);
	}
}
