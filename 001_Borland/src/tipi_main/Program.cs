using System;
using System.Windows.Forms;

namespace tipi_main
{
	/// <summary>
	/// Start of the "Projet TIP-I" window (TipiMain.exe): its units initialise, then FormMain runs.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_main.Unit).TypeHandle);
			Application.Run(new FormMain());
		}
	}
}
