/*
 * Keeps a button control's Checked state in step with its action's Checked state. AssignClient
 * stores the client as a TButtonControl, so a client of any other type fails that cast.
 */
using System;
using Borland.Vcl.Controls;
using Borland.Vcl.ActnList;

namespace Borland.Vcl.StdCtrls
{
    public class TButtonActionLink : TWinControlActionLink
    {
        protected internal TButtonControl FClient;

        public TButtonActionLink(object AClient) : base(AClient)
        {
        }

        protected internal override void AssignClient(object AClient)
        {
            base.AssignClient(AClient);
            FClient = (TButtonControl)AClient;
        }

        protected internal override bool IsCheckedLinked() => base.IsCheckedLinked() && FClient.Checked == ((TCustomAction)Action).Checked;

        /// <summary>
        /// Changes the state only while the link holds, and with ClicksDisabled set. The finally
        /// block clears ClicksDisabled even if the setter throws.
        /// </summary>
        protected internal override void SetChecked(bool Value)
        {
            if (IsCheckedLinked())
            {
                FClient.ClicksDisabled = true;
                try
                {
                    FClient.Checked = Value;
                }
                finally
                {
                    FClient.ClicksDisabled = false;
                }
            }
        }
    }
}
