using System;
using System.Windows.Forms;

namespace tipi_fichTransmis
{
  /// <summary>
  /// "Fichiers transmis": the same window as the transmission log (tipi_registre.TFormRegistre),
  /// showing Transmis.log of the log folder, one line per file sent and the zip it went in.
  /// </summary>
  public class TFormFichTransmis : tipi_registre.TFormRegistre
  {
    // Constructor
    public TFormFichTransmis()
    {
      this.Name = "TFormFichTransmis";
      this.Text = "Fichiers transmis";
    }

    protected override string FichierAffiche()
    {
      return tipi_global.Unit.ParmDirLog + "\\" + "Transmis.log";
    }
  }
}
