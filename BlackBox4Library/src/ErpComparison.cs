/*
 * Pairs the ERP result for the current motor with one for a new motor and that motor's power, with
 * explicit marshaling attributes for COM.
 */
using System;
using System.Runtime.InteropServices;
using BlackBox4Library;

[ComVisible(true)]
internal struct ErpComparison
{
    [MarshalAs(UnmanagedType.R8)]
    public Double NewMotorPower;
    [MarshalAs(UnmanagedType.Struct)]
    public OutERP ERPFinal;
    [MarshalAs(UnmanagedType.Struct)]
    public OutERP ERPFinalNewMotor;

    /// <summary>
    /// The argument is never read; the constructor sets the power to zero and both ERP fields to
    /// OutERP(0).
    /// </summary>
    public ErpComparison(Int32 i)
    {
        this.NewMotorPower = 0;
        this.ERPFinal = new OutERP(0);
        this.ERPFinalNewMotor = new OutERP(0);
    }
}
