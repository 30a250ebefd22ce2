/*
 * Plain mutable holder for a motor's brand, description, voltage and frequency, implementing
 * IMotorCombination with auto-properties.
 */
using System;
using BlackBox4Library;

internal sealed class MotorCombination : IMotorCombination
{
    #region IMotorCombination Members

    public string Brand { get; set; }

    public string Description { get; set; }

    public Int32 Voltage { get; set; }

    public Int32 Frequency { get; set; }

    #endregion

}
