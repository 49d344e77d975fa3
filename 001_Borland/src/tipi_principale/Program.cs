using System;
using System.Windows.Forms;

namespace tipi_principale
{
	/// <summary>
	/// Start of CyberRALNEVO: the units initialise in the order tipi_principale.Unit lists, then the
	/// main window runs.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(tipi_principale.Unit).TypeHandle);
			Application.Run(new TFormPrincipale());
		}
	}
}
