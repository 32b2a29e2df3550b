/*
 * Enumerations with fixed integer values for table kinds, import modes and update modes; three of
 * the four use zero for Unknown.
 */
namespace HObO
{
	public enum HObOTableType
	{
		Unknown = 0,
		Site = 1, 
		WL = 2
	}
	public enum HObOLUTableType
	{
		Source = 0, 
		Wells = 1, 
		Primary = 2,
		Secondary = 3
	}

	public enum HObOImportType
	{
		Unknown = 0,
		Add = 1, 
		Update =2, 
		Change=3 
	}

	public enum HObOUpdateType
	{
		Unknown = 0,
		All = 1, 
		OnlyFlagged =2, 
		AllButFlagged=3 
	}
}
