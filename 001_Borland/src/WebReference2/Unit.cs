/*
 * Initialization holder for DestinataireEtatCompte: the static constructor forces
 * Borland.Delphi.System.Unit to initialize, then calls DestinataireEtatCompte, whose body is
 * empty; tipi_connexion and tipi_soap force this constructor.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace WebReference2
{
    namespace DestinataireEtatCompte
    {
        public class Unit
        {
            static Unit()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
                WebReference2.DestinataireEtatCompte.Unit.DestinataireEtatCompte();
            }
            public static void DestinataireEtatCompte()
            {
            }
        }
    }
}
