/// <summary>
/// Languages.
/// </summary>
namespace BraroLia.Localization
{
	/// <summary>
	/// Each language has an explicit integer value, from 0 for EN to 5 for CN.
	/// </summary>
	public enum Languages
	{
		EN = 0,
		RU = 1,
		ES = 2,
		FR = 3,
		DE = 4,
		CN = 5
	}
}
