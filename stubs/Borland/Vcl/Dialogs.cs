// Stand-in for Borland VCL unit Dialogs: only the members the shipped VCL units call (the unit itself is shipped).
using System;
using System.ComponentModel;
using Borland.Delphi.System;

namespace Borland.Vcl.Dialogs
{
    public enum TMsgDlgType
    {
        mtWarning,
        mtError,
        mtInformation,
        mtConfirmation,
        mtCustom
    }

    /// <summary>
    /// A button of a message dialog; its ordinal indexes the button tables of Dialogs.Unit.
    /// </summary>
    public enum TMsgDlgBtn
    {
        mbYes,
        mbNo,
        mbOK,
        mbCancel,
        mbAbort,
        mbRetry,
        mbIgnore,
        mbAll,
        mbNoToAll,
        mbYesToAll,
        mbHelp
    }

    /// <summary>
    /// A set of message dialog buttons: the bit 1 &lt;&lt; ordinal of each TMsgDlgBtn in it.
    /// </summary>
    [Flags]
    public enum TMsgDlgButtons : ushort
    {
        mbYes = 1 << 0,
        mbNo = 1 << 1,
        mbOK = 1 << 2,
        mbCancel = 1 << 3,
        mbAbort = 1 << 4,
        mbRetry = 1 << 5,
        mbIgnore = 1 << 6,
        mbAll = 1 << 7,
        mbNoToAll = 1 << 8,
        mbYesToAll = 1 << 9,
        mbHelp = 1 << 10
    }

    public enum TPageType
    {
        ptEnvelope,
        ptPaper
    }

    /// <summary>
    /// Tells TMessageForm's CreateNew constructor apart from Create's.
    /// </summary>
    public struct qq
    {
    }

    public class TCommonDialog : Component
    {
        /// <summary>
        /// The message the common dialogs' Help buttons send.
        /// </summary>
        internal static uint HelpMsg;

        public class oi : g
        {
            public static oi amq = new oi();

            public oi()
            {
                FInstanceTypeHandle = typeof(TCommonDialog).TypeHandle;
            }
        }
    }
}
