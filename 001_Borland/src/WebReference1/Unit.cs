/*
 * Initialization holder for DestinataireDP: the static constructor forces the class constructors
 * of Borland.Delphi.System.Unit and tipi_global.Unit, in that order, then calls the empty
 * DestinataireDP method.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace WebReference1
{
    namespace DestinataireDP
    {
        public class Unit
        {
            static Unit()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.System.Unit).TypeHandle);
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::tipi_global.Unit).TypeHandle);
                WebReference1.DestinataireDP.Unit.DestinataireDP();
            }
            public static void DestinataireDP()
            {
            }
        }
    }
}
