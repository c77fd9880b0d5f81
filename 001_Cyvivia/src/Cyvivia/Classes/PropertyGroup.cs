/*
 * Declares an internal class with no members or behavior.
 */
namespace Cyvivia.Classes
{
	internal class PropertyGroup
	{
	}
}
