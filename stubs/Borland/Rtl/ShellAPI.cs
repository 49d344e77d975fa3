// Stand-in for Borland Delphi for .NET runtime unit Borland.Vcl.ShellAPI: only the members this program calls.
namespace Borland.Vcl.ShellAPI
{
	/// <summary>
	/// The program initialises this unit but calls none of its members.
	/// </summary>
	public class Unit
	{
	}
}
