/*
 * Defines an exception type for write failures, derived from EFilerError, with a nested metaclass
 * that records EWriteError's type handle and creates instances through three overrides. These
 * overrides match the three public constructors. Loading the metaclass first sets its static
 * Instance and then forces EWriteError's static constructor, which in turn forces Unit's.
 */
namespace Borland.Vcl.Classes 
{
	using System;
	using System.Windows.Forms;
	using Borland.Vcl;


	public class EWriteError : EFilerError
	{
        static EWriteError()
        {
            // RunClassConstructor makes Unit's static constructor run first and does nothing if it
            // has already run.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public EWriteError()
            : base()
        {
        }
        public EWriteError(System.String message)
            : base(message)
        {
        }

        public EWriteError(System.String message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public class MetaEWriteError : EFilerError.dr 
        {
            public static MetaEWriteError Instance;
            public MetaEWriteError()
            {
                // Stored so callers holding only the metaclass can tell which exception type it
                // represents.
                FInstanceTypeHandle = typeof(EWriteError).TypeHandle;
                FClassParent = EFilerError.dr.acg;
            }
            static MetaEWriteError()
            {
                Instance = new MetaEWriteError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EWriteError).TypeHandle);
            }
            /// <summary>
            /// Parameterless form, which builds an EWriteError with no message.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new EWriteError();
            }
			
            public override object __n44d8890f883820620ec58307(System.String message)
            {
                return new EWriteError(message);
            }
			
            /// <summary>
            /// Keeps the caught exception as InnerException on the new EWriteError.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException)
            {
                return new EWriteError(message, innerException);
            }
        }
	}
}
