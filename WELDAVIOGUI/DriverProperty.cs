/*
 * Plugs the WELDAVIO address panel into the host's driver-editing base class. NewGUI turns the
 * host's group name into a decimal number and accepts only 1 to 0x3FF. For an accepted group it
 * creates a DeviceControl and gives it the driver's APIs and the group text. InQuiry hands every
 * key to the base class, and the three property getters return null.
 */
using System;
using System.Windows.Forms;
using BradeVel;
using BradeVel.Drivers;
using BradeVel.Drivers.WELDAVIO;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.WELDAVIO
{
    public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
    {
        public DriverProperty()
        {

        }

        /// <summary>
        /// Returns null when the group text cannot be parsed, is zero or is too large. For example,
        /// "1024" parses to 0x400, which is above 0x3FF, and "-1" makes Convert.ToUInt32 throw
        /// OverflowException, which is caught. A null Group converts to 0 and is refused.
        /// </summary>
        public override IDriverControl NewGUI(uint DriverID, string Group)
        {
            BradeVel.BaseClasses.EditDriver.IDriverControl deviceForm = null;

            UInt32 nGroup = 0;
            // The hosts name the bit and word groups (Def); the control takes its decimal group bits.
            Group = Group == Def.EDIT_GP_GUIBITDEVICE ? "1" : Group == Def.EDIT_GP_GUIWORDDEVICE ? "2" : Group;

            try
            {
                nGroup = Convert.ToUInt32(Group);

                // 0x3FF is ten bits, so the groups that pass run from 1 to 1023.
                if ((nGroup == 0) || (nGroup > 0x3FF))
                {
                    return null;
                }

                // The control is created inside the try, so an exception from its constructor also
                // ends in null.
                deviceForm = new BradeVel.Drivers.WELDAVIO.DeviceControl();
            }
            catch (System.Exception)
            {
                return null;
            }

            if (deviceForm == null)
            {
                return null;
            }

            ((BradeVel.BaseClasses.EditDriver.DriverControl)deviceForm).DriverAPIs = this.DriverAPIs(DriverID);
            ((BradeVel.BaseClasses.EditDriver.DriverControl)deviceForm).Group = Group;

            // The control receives the mapped text ("1", "2" or the caller's own digits), not
            // nGroup.
            return deviceForm;
        }

        public override UInt32 InQuiry(UInt32 DriverID, string Key)
        {
            return base.InQuiry(DriverID, Key);
        }

        /// <summary>
        /// 获得控制器属性的特征
        /// </summary>
        /// <param name="DriverID">控制器ID</param>
        /// <param name="strKey">控制器对象的标识</param>
        /// <returns>控制器属性的特征。如果控制器属性的特征为字条串，应返回串，否则应返回COM的VARIANT结构</returns>
        public override object GetPropertySummary(UInt32 DriverID, string strKey)
        {          
            // No summary is given for any key; callers get null.
            return null;
        }

        /// <summary>
        /// 获得控制器类名称
        /// </summary>
        /// <param name="DriverID">控制器ID</param>
        /// <returns>控制器类名称。如果控制器类名称为字条串，应返回串，否则应返回COM的VARIANT结构</returns>
        public override object GetPropertyName(UInt32 DriverID)
        {
            return null;
        }

        /// <summary>
        /// 获得控制器版本提供商
        /// </summary>
        /// <param name="DriverID">控制器器ID</param>
        /// <returns>控制器版本提供商。如果控制器版本提供商为字条串，应返回串，否则应返回COM的VARIANT结构</returns>
        public override object GetPropertyMakerName(UInt32 DriverID)
        {
            return null;
        }
    }
}
