// Stand-in for Borland VCL unit Messages: only the members the shipped VCL units call.
namespace Borland.Vcl.Messages
{
    public class TMessage
    {
        public int WParam;
        public int LParam;
    }

    /// <summary>
    /// Base of the message wrappers: reads and writes the parameters of the message it wraps.
    /// </summary>
    public class TWMNoParams
    {
        internal TMessage FMessage;

        public TWMNoParams() : this(new TMessage())
        {
        }

        public TWMNoParams(TMessage Message)
        {
            FMessage = Message;
        }

        protected internal uint GetWParamHDC() => (uint)FMessage.WParam;

        protected internal void SetWParamHDC(uint Value) => FMessage.WParam = (int)Value;

        protected internal uint GetLParamHWND() => (uint)FMessage.LParam;

        protected internal void SetLParamHWND(uint Value) => FMessage.LParam = (int)Value;
    }

    public class Unit
    {
    }
}
