/*
 * Contract for a driver-supplied settings panel that exposes a WinForms Control, returns uint
 * status codes and raises Closed.
 */
using System;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
    public interface IDriverControl
    {
        Control Control { get; }
        uint UpdateData(bool save);
        uint SetDefaultValue();
        event System.EventHandler Closed;

        uint NotifyUsingAddressName(string plcname, AddressInformation[] informations);
        bool NeedObtainAddressName();
    }
}
