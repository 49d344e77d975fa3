/*
 * Defines an exception type for read failures, derived from EFilerError, and a nested metaclass
 * whose static Instance stores EReadError's type handle and creates new EReadError objects. Static
 * constructors chain: the metaclass's runs EReadError's, which runs Unit's.
 */
namespace Borland.Vcl.Classes
{
	using System;
	using System.Windows.Forms;
	using Borland.Vcl;


    public class EReadError : EFilerError
    {
        static EReadError()
        {
            // Makes Unit's static constructor run before EReadError is used; the runtime runs it
            // at most once.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public EReadError()
            : base()
        {
        }
        public EReadError(System.String message)
            : base(message)
        {
        }

        public EReadError(System.String message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        [System.Runtime.InteropServices.ComVisible(false), System.CLSCompliant(false)]
        public class MetaEReadError : EFilerError.dr 
        {
            public static MetaEReadError Instance;
            public MetaEReadError()
            {
                // Ties this metaclass to the exception type that its factory overrides build.
                FInstanceTypeHandle = typeof(EReadError).TypeHandle;
                FClassParent = EFilerError.dr.acg;
            }
            static MetaEReadError()
            {
                // Instance is assigned before EReadError's class constructor is triggered.
                Instance = new MetaEReadError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EReadError).TypeHandle);
            }
            /// <summary>
            /// Each overload passes its arguments to the matching EReadError constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new EReadError();
            }
			
            public override object __n44d8890f883820620ec58307(System.String message)
            {
                return new EReadError(message);
            }
			
            public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException)
            {
                return new EReadError(message, innerException);
            }
        }
    }
}
