namespace AstroModuleLibrary
{
	/// <summary>
	/// Imported by the perigee lists of the app; nothing of it is used.
	/// </summary>
	public static class MoonGraphicalMethods
	{
	}
}
